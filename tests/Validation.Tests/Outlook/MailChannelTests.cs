using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace Validation.Tests
{
    // The mail-channel, browser and contact-document checks of CheckRunner, reached through the
    // grading steps CommandDispatcher.Dispatch runs for a task in the Evaluate phase. Dispatch itself
    // also builds WPF windows, which do not load here, so the tests call its steps (CommandDispatcher
    // is internal: through reflection). Each test works in a folder of its own.
    public class MailChannelTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "outlook-tests-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public MailChannelTests()
        {
            Directory.CreateDirectory(root);
            StateHolder.LocalRootPath = root;
            StateHolder.ResultIndex = 0;
            StateHolder.AccessVersion = StringTable.Decode(1986);
            StateHolder.Mode = Difficulty.ExcelKind.Prepare;
            StateHolder.Channel = Difficulty.ExcelKind.Prepare;
            StateHolder.Kind = Difficulty.ExcelKind.Prepare;
            StateHolder.FolderKind = Difficulty.PrinterStates.Ok;
            StateHolder.PrinterState = Difficulty.PrinterStates.Ok;
            StateHolder.State = Difficulty.PrinterStates.Ok;
            Dispatcher("WorkFolder", root);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private static readonly Type CommandDispatcher = typeof(OutlookConfigurator).Assembly.GetType("Validation.CommandDispatcher");

        private static void Dispatcher(string field, object value)
        {
            CommandDispatcher.GetField(field, BindingFlags.Public | BindingFlags.Static).SetValue(null, value);
        }

        private static void Step(string name, params object[] args)
        {
            CommandDispatcher.GetMethod(name, BindingFlags.Public | BindingFlags.Static).Invoke(null, args);
        }

        // Grades the task with the grading step of the given suite and returns the entry.
        private static DynamicBinder.Answer Grade(int taskId, string step)
        {
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = taskId } };
            Step(step, 0);
            return DynamicBinder.Entries[0];
        }

        private static void AssertRecorded(DynamicBinder.Answer entry, int score, string result)
        {
            Assert.True(entry.IsCompleted);
            Assert.Equal(score, entry.Score);
            Assert.Equal(result, entry.Result);
        }

        private string Write(string path, string text)
        {
            string file = Path.Combine(root, path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
            return file;
        }

        private static string Quoted(int id)
        {
            return "\"" + StringTable.Decode(id) + "\"";
        }

        [Fact]
        public void WebMailNoItemLeftMarked()
        {
            StateHolder.Mode = Difficulty.ExcelKind.Error;
            string data = Write(StringTable.Decode(765667),
                "{\"Folders\":[{\"Name\":" + Quoted(1) + ",\"Items\":[{\"Subject\":" + Quoted(2) + ",\"Marked\":true}]}," +
                "{\"Name\":" + Quoted(3) + ",\"Items\":[{\"Subject\":" + Quoted(4) + ",\"Marked\":false}]}]}");
            AssertRecorded(Grade(7511, "RunFallbackStep"), 1, "8");

            File.WriteAllText(data, File.ReadAllText(data).Replace("false", "true"));
            AssertRecorded(Grade(7511, "RunFallbackStep"), 0, "0");
        }

        [Fact]
        public void WebMailSentAfterMailWithoutCopy()
        {
            // A first mail with no CC recipient is passed over; the correct one after it counts.
            StateHolder.Mode = Difficulty.ExcelKind.Error;
            string mail = "{\"Subject\":" + Quoted(768462) + ",\"To\":[{\"Address\":" + Quoted(652972) + "}],\"Body\":" + Quoted(768487);
            Write(StringTable.Decode(765667), "{\"Folders\":[{\"Name\":" + Quoted(766183) + ",\"Items\":[" +
                mail + ",\"CC\":[]}," + mail + ",\"CC\":[{\"Address\":" + Quoted(653005) + "}]}]}]}");
            AssertRecorded(Grade(7515, "RunFallbackStep"), 1, "4s385771s385771s385771s38577111s38577s385771s38577111");
        }

        // A web mail: its subject, first To and CC recipient (0: none) and body by string id.
        private static string Mail(int subject, int to, int cc, int body)
        {
            return "{\"Subject\":" + Quoted(subject) + ",\"To\":[" + Person(to) + "],\"CC\":[" + Person(cc) + "],\"Body\":" + Quoted(body) + "}";
        }

        private static string Person(int id)
        {
            return id == 0 ? "" : "{\"DisplayName\":" + Quoted(id) + ",\"Address\":" + Quoted(id) + "}";
        }

        // Writes the web client's data: a folder of no interest, then the folder name holding items.
        private void WebFolder(int name, params string[] items)
        {
            Write(StringTable.Decode(765667), "{\"Folders\":[{\"Name\":" + Quoted(1) + ",\"Items\":[]},{\"Name\":" + Quoted(name) + ",\"Items\":[" + string.Join(",", items) + "]}]}");
        }

        [Fact]
        public void WebMailFoundAfterMailLackingRecipientOrSubject()
        {
            // Each check passes over a first mail lacking a recipient or a subject and counts the
            // correct one after it.
            StateHolder.Mode = Difficulty.ExcelKind.Error;
            StateHolder.Channel = Difficulty.ExcelKind.Web;
            WebFolder(766183, Mail(767423, 0, 0, 0), Mail(767423, 178466, 0, 0));
            AssertRecorded(Grade(7514, "RunFallbackStep"), 2, "12");
            WebFolder(766183, Mail(313353, 178466, 0, 768908), Mail(313353, 178466, 206738, 768908));
            AssertRecorded(Grade(7519, "RunFallbackStep"), 1, "4s3597561s3597561s35975611s359756111s359756111s3597561");
            WebFolder(766082, Mail(653770, 0, 0, 183960), Mail(653770, 652897, 0, 183960));
            AssertRecorded(Grade(7518, "RunFallbackStep"), 1, "22111212112111212111");
            WebFolder(766362, "{\"IsRead\":true}", "{\"Subject\":" + Quoted(271239) + ",\"IsRead\":true}");
            AssertRecorded(Grade(7508, "RunFallbackStep"), 1, "10");
            WebFolder(766183, "{}", "{\"Subject\":" + Quoted(653770) + ",\"To\":[" + Person(652897) + "," + Person(665229) + "]}");
            AssertRecorded(Grade(7509, "RunFallbackStep"), 1, "4s7861621s786162s78616211s78616211s7861621s7861621s786162111");
            // RunCheckWithDetails reads the second folder, whatever its name.
            WebFolder(1, "{\"Marked\":true}", "{\"Subject\":" + Quoted(231191) + ",\"Marked\":true}");
            AssertRecorded(Grade(7512, "RunFallbackStep"), 1, "1812222112");
        }

        [Fact]
        public void DesktopFolderHasNoVisibleItem()
        {
            StateHolder.Mode = Difficulty.ExcelKind.Warning;
            // The folder is missing: the check ends without a result.
            Assert.False(Grade(7511, "RunPatchStep").IsCompleted);

            string item = Write(Path.Combine(StringTable.Decode(765766), "1.json"), "{\"Hidden\":true}");
            AssertRecorded(Grade(7511, "RunPatchStep"), 1, "8");

            File.WriteAllText(item, "{\"Hidden\":false}");
            AssertRecorded(Grade(7511, "RunPatchStep"), 0, "0");
        }

        [Fact]
        public void DesktopRecordMarkedInFirstFolder()
        {
            StateHolder.Mode = Difficulty.ExcelKind.Warning;
            StateHolder.FolderKind = Difficulty.PrinterStates.Withdrawn;
            Write(Path.Combine("Started", "1.json"), "{\"Subject\":" + Quoted(5) + ",\"Id\":0}");
            string item = Write(Path.Combine("Started", "2.json"), "{\"Subject\":" + Quoted(645125) + ",\"Id\":1}");
            AssertRecorded(Grade(7512, "RunPatchStep"), 1, "1812222112");

            File.WriteAllText(item, "{\"Subject\":" + Quoted(645125) + ",\"Id\":0}");
            AssertRecorded(Grade(7512, "RunPatchStep"), 0, "000000000");
        }

        [Fact]
        public void DesktopClientSettingInRegistry()
        {
            StateHolder.Channel = Difficulty.ExcelKind.Desktop;
            StateHolder.PrinterState = Difficulty.PrinterStates.Primary;
            string key = StringTable.Decode(778558);
            try
            {
                using (RegistryKey subKey = Registry.CurrentUser.CreateSubKey(key))
                {
                    subKey.SetValue(StringTable.Decode(327271), StringTable.Decode(778616).ToUpperInvariant());
                }
                AssertRecorded(Grade(7503, "RunPatchStep"), 1, "8");

                // The value the Secondary suite expects is wrong for Primary.
                using (RegistryKey subKey = Registry.CurrentUser.CreateSubKey(key))
                {
                    subKey.SetValue(StringTable.Decode(327271), StringTable.Decode(778713));
                }
                AssertRecorded(Grade(7503, "RunPatchStep"), 0, "0");
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }

        [Fact]
        public void BrowserPageSentWithStatus()
        {
            StateHolder.Kind = Difficulty.ExcelKind.Browser;
            string data = Write(StringTable.Decode(765667),
                "{\"History\":{\"Pages\":[{\"Title\":" + Quoted(1) + "},{\"Title\":\"x" + StringTable.Decode(667848) + "\",\"Status\":\" " + StringTable.Decode(660877) + "\"}]}}");
            AssertRecorded(Grade(7571, "RunFallbackStep"), 1, "13");

            File.WriteAllText(data, "{}");
            AssertRecorded(Grade(7571, "RunFallbackStep"), 0, "0");
        }

        [Fact]
        public void ContactInOfficeAddressList()
        {
            StateHolder.Kind = Difficulty.ExcelKind.Office;
            StateHolder.State = Difficulty.PrinterStates.Open;
            StateHolder.DocumentFolder = root;
            string header = StringTable.Decode(93669) + "," + StringTable.Decode(782274) + "," + StringTable.Decode(782329) + "\r\n";
            string list = Write(StringTable.Decode(782093), header + "a,b,c\r\n" + StringTable.Decode(661176) + "," + StringTable.Decode(661134) + ", " + StringTable.Decode(661198) + " \r\n");
            AssertRecorded(Grade(7574, "RunPatchStep"), 1, "13");

            File.WriteAllText(list, header + StringTable.Decode(661176) + "," + StringTable.Decode(661134) + "," + StringTable.Decode(661281) + "\r\n");
            AssertRecorded(Grade(7574, "RunPatchStep"), 0, "0");
        }

        [Fact]
        public void ContactSavedAsText()
        {
            StateHolder.Kind = Difficulty.ExcelKind.Office;
            StateHolder.State = Difficulty.PrinterStates.Stored;
            string saved = Write(StringTable.Decode(782663),
                "{\r\n" + StringTable.Decode(782761) + ": " + Quoted(661134) + ",\r\n" +
                StringTable.Decode(782545) + ": " + Quoted(661176) + ",\r\n" +
                StringTable.Decode(782408) + ": " + Quoted(661198) + "\r\n}");
            AssertRecorded(Grade(7574, "RunPatchStep"), 1, "13");

            File.WriteAllText(saved, File.ReadAllText(saved).Replace(StringTable.Decode(661198), StringTable.Decode(1)));
            AssertRecorded(Grade(7574, "RunPatchStep"), 0, "0");
        }

        [Fact]
        public void ContactSavedAsTextThirdVersion()
        {
            StateHolder.Kind = Difficulty.ExcelKind.Office;
            StateHolder.State = Difficulty.PrinterStates.Stored;
            StateHolder.AccessVersion = StringTable.Decode(17179);
            Write(StringTable.Decode(783326), "{\r\n" + StringTable.Decode(782408) + ": " + Quoted(660877) + "\r\n}");
            AssertRecorded(Grade(7571, "RunPatchStep"), 1, "13");
        }

        [Fact]
        public void TaskEvaluatedWithSuiteSettings()
        {
            // Task 7574 in the Evaluate phase for the Primary suite: the suite's settings name the
            // learner's address list, the patch step grades it and FinishStep lets it go.
            StateHolder.Kind = Difficulty.ExcelKind.Office;
            StateHolder.State = Difficulty.PrinterStates.Attached;
            string folder = Path.Combine(root, "saved") + Path.DirectorySeparatorChar;
            Dispatcher("PrimarySetting", root);
            Dispatcher("SecondarySetting", folder);
            Dispatcher("TertiarySetting", StringTable.Decode(6));
            Write(Path.Combine("saved", StringTable.Decode(6) + StringTable.Decode(782231)),
                StringTable.Decode(782274) + "," + StringTable.Decode(93669) + "," + StringTable.Decode(782329) + "\r\n" +
                StringTable.Decode(661134) + "," + StringTable.Decode(661176) + "," + StringTable.Decode(661198) + "\r\n");
            Step("ApplySettings");
            Assert.Equal(folder, StateHolder.DocumentFolder);
            AssertRecorded(Grade(7574, "RunPatchStep"), 1, "13");
            Step("FinishStep");
            Assert.Null(StateHolder.Document);

            // A list saved under another name is not the learner's document.
            Dispatcher("TertiarySetting", StringTable.Decode(7));
            Step("ApplySettings");
            AssertRecorded(Grade(7574, "RunPatchStep"), 0, "0");
        }
    }
}
