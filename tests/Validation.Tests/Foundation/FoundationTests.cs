using System;
using System.IO;
using Xunit;

namespace Validation.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void ReportRecordsOnTheEntryBeingGradedAndRefusesWithoutOne()
        {
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 1 }, new DynamicBinder.Answer { Id = 2 } };
            StateHolder.ResultIndex = 1;
            Assert.True(ResultReporter.Report(2, 3, "9"));
            Assert.Equal(3, DynamicBinder.Entries[1].Score);
            Assert.Equal("9", DynamicBinder.Entries[1].Result);
            Assert.True(DynamicBinder.Entries[1].IsCompleted);
            Assert.False(DynamicBinder.Entries[0].IsCompleted);

            StateHolder.ResultIndex = 2;
            Assert.False(ResultReporter.Report(2, 1, "1"));
            DynamicBinder.Entries = null;
            Assert.False(ResultReporter.Report(2, 1, "1"));
        }

        [Fact]
        public void FullScoreIsThePointsOfTheEntrysVariant()
        {
            DynamicBinder.Answer entry = new DynamicBinder.Answer { Points = new[] { 2, 5 }, Variant = 1 };
            Assert.Equal(5, entry.MaxScore);
            entry.Variant = 3;
            Assert.Equal(0, entry.MaxScore);
        }

        [Fact]
        public void BasicTextFunctionsCountFromOne()
        {
            Assert.Equal(3, MaintenanceRunner.InStr(1, "abcabc", "c", 0));
            Assert.Equal(6, MaintenanceRunner.InStr(4, "abcabc", "c", 0));
            Assert.Equal(0, MaintenanceRunner.InStr(1, "abc", "C", 0));
            Assert.Equal(3, MaintenanceRunner.InStr(1, "abc", "C", 1));
            Assert.Equal("a-b-c", MaintenanceRunner.Replace("a b c", " ", "-", 1, -1, 1));
            Assert.Equal("a-b c", MaintenanceRunner.Replace("a b c", " ", "-", 1, 1, 1));
            Assert.Equal("b-c", MaintenanceRunner.Replace("a b c", " ", "-", 3, -1, 1));
            Assert.Equal("bc", MaintenanceRunner.Mid("abcd", 2, 2));
            Assert.Equal("", MaintenanceRunner.Mid("abcd", 9, 2));
            Assert.Equal("ab", MaintenanceRunner.Left("abcd", 2));
            Assert.Equal("cd", MaintenanceRunner.Right("abcd", 2));
            Assert.Equal(-1, MaintenanceRunner.StrComp("a", "B", 1));
            Assert.Equal(0, MaintenanceRunner.StrComp("b", "B", 1));
            Assert.Equal(-1, MaintenanceRunner.UpperBound(new string[0]));
            Assert.Equal(42, MaintenanceRunner.ToInt(" 42 apples"));
            Assert.Equal(0, MaintenanceRunner.ToInt("none"));
        }

        [Fact]
        public void LikeAndCleanTextFollowOfficeText()
        {
            Assert.True(MaintenanceRunner.IsLike("=sum(a1:a9)", "=sum(*)"));
            Assert.True(MaintenanceRunner.IsLike("b7", "[a-c]#"));
            Assert.False(MaintenanceRunner.IsLike("d7", "[a-c]#"));
            Assert.False(MaintenanceRunner.IsLike("a7", "[!a-c]#"));
            Assert.Equal("one two", MaintenanceRunner.CleanText("one\rtwo\r\a", false));
            Assert.Equal("one\r\ntwo", MaintenanceRunner.CleanText("one\u000btwo", true));
        }

        // An array used from 1 keeps its empty slot zero and its element type when sorted.
        [Fact]
        public void SortByPropertyKeepsSlotZeroAndTheArrayType()
        {
            object[] items = new string[] { null, "ccc", "a", "bb" };
            MaintenanceRunner.SortByProperty(ref items, "Length", false);
            Assert.Equal(new[] { null, "a", "bb", "ccc" }, (string[])items);
        }

        [Fact]
        public void FailedStepsMakeTheFeedbackAndClearTheirFlags()
        {
            MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
            MaintenanceRunner.LoadFlags(7, ref MaintenanceRunner.SharedFlags);
            MaintenanceRunner.MarkPassed(4367, true, true);
            MaintenanceRunner.MarkPassed(4368, true, true);
            MaintenanceRunner.AddDetail(true, "%1", "B2");
            string failures = MaintenanceRunner.FailMessage(4362, true, false, -1);
            failures += MaintenanceRunner.FailMessage(4362, false, false, -1);
            Assert.NotEqual("", failures);
            Assert.Equal(new[] { 0, 1, 1, 0 }, MaintenanceRunner.SharedFlags);

            string feedback = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);
            Assert.Equal("4362 B2" + Environment.NewLine + "4362", feedback);
            Assert.Equal(2, MaintenanceRunner.CommitResult(0));
        }

        [Fact]
        public void SettingsFileKeysAreSetReplacedAndRemoved()
        {
            string file = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid() + ".ini");
            try
            {
                MaintenanceRunner.WriteSetting(file, "Main", "Mode", "1");
                MaintenanceRunner.WriteSetting(file, "Main", "Mode", "2");
                MaintenanceRunner.WriteSetting(file, "Other", "Key", "x");
                Assert.Equal(new[] { "[Main]", "Mode=2", "[Other]", "Key=x" }, File.ReadAllLines(file));
                MaintenanceRunner.WriteSetting(file, "Main", "Mode", null);
                Assert.Equal(new[] { "[Main]", "[Other]", "Key=x" }, File.ReadAllLines(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RegistryValuesReadBackAndMissingOnesReadEmpty()
        {
            string key = @"Software\ValidationTests\" + Guid.NewGuid().ToString("N");
            try
            {
                RegistryHelper.WriteValue(key, StringTable.Decode(1), 6);
                RegistryHelper.WriteValue(key, StringTable.Decode(2), "%TEMP%", false);
                Assert.Equal(6, RegistryHelper.ReadValue(key, StringTable.Decode(1), false));
                Assert.Equal("%TEMP%", RegistryHelper.ReadValue(key, StringTable.Decode(2)));
                Assert.True(RegistryHelper.ValueExists(key, StringTable.Decode(1), false));
                Assert.True(RegistryHelper.DeleteValue(key, StringTable.Decode(1), false));
                Assert.False(RegistryHelper.DeleteValue(key, StringTable.Decode(1), false));
                Assert.Equal(0, RegistryHelper.ReadValue(key, StringTable.Decode(1), false));
                Assert.Equal("", RegistryHelper.ReadValue(key + @"\none", StringTable.Decode(3)));
            }
            finally
            {
                RegistryHelper.DeleteKey(key, false);
            }
        }
    }
}
