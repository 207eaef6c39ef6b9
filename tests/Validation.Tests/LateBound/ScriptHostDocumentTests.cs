using System.IO;
using Cad;
using Xunit;

namespace Validation.Tests
{
    // The checks of the scripted host's documents, run through their handlers (PathParts.Run for
    // AppType 53, CommandRunner.Dispatch for 54, HandlerFiftyFive.Run for 55) on documents put into the
    // late-bound stand-in (stubs/Cad) as ScriptHost.Document2 and ScriptHost.Primary.
    public class ScriptHostDocumentTests
    {
        private static string D(int id)
        {
            return StringTable.Decode(id);
        }

        private static void StartEntry(int id)
        {
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = id } };
            StateHolder.ResultIndex = 0;
            StateHolder.AccessVersion = D(1986);
            StateHolder.OutputFolder = Path.Combine(Path.GetTempPath(), "scripthost-" + System.Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(StateHolder.OutputFolder);
            StateHolder.DatabasePath = Path.GetTempPath();
            StateHolder.Kind2 = "";
            StateHolder.IsBatch = false;
        }

        // The checks read the host's document only once the file the host saved is there.
        private static void SaveDocument()
        {
            File.WriteAllText(StateHolder.OutputFolder + D(812350), "");
        }

        // ColorRuleChecker.CountFirstRuleSet, id 11103.
        [Fact]
        public void CountFirstRuleSet_NeedsEverySetting()
        {
            StartEntry(11103);
            SaveDocument();
            CadObject document = new CadObject().Set(D(820375), D(1)).Set(D(961483), "3").Set(D(961559), D(348826))
                .Set(D(961508), D(348837)).Set(D(961610), D(135139)).Set(D(961661), "500").Set(D(961760), D(961863).ToUpper());
            ScriptHost.Document2 = document;
            Assert.Equal(1, CommandRunner.Dispatch(11103));
            Assert.Equal(1, DynamicBinder.Entries[0].Score);
            Assert.Equal("9417105102", DynamicBinder.Entries[0].Result);

            StartEntry(11103);
            SaveDocument();
            document.Set(D(961661), "400");
            Assert.Equal(1, CommandRunner.Dispatch(11103));
            Assert.Equal(0, DynamicBinder.Entries[0].Score);
            Assert.Equal("00000000", DynamicBinder.Entries[0].Result);
        }

        private static CadObject Item(CadObject items, int index, int type, string flag, int name)
        {
            string prefix = D(834624) + index;
            return items.Set(prefix + D(825005), D(type)).Set(prefix + D(834861), flag).Set(prefix + D(834896), D(name));
        }

        // ChecksumValidator.ValidateChecksum, id 11200.
        [Fact]
        public void ValidateChecksum_NeedsExactlyThreeMatchingItems()
        {
            StartEntry(11200);
            SaveDocument();
            CadObject items = new CadObject().Set(D(93794), "3");
            Item(items, 0, 48207, "True", 828617);
            Item(items, 1, 71054, "False", 834917);
            Item(items, 2, 204253, "False", 829792);
            ScriptHost.Document2 = new CadObject().Set(D(820375), D(1)).Set(D(824737), D(2)).Set(D(834365), "True")
                .Set(D(834486), items).Set(D(834647), D(48207));
            Assert.Equal(1, HandlerFiftyFive.Run(11200));
            Assert.Equal(1, DynamicBinder.Entries[0].Score);
            Assert.Equal("66421665", DynamicBinder.Entries[0].Result);

            // The first item counts only while the document-level value matches its type.
            StartEntry(11200);
            SaveDocument();
            ((CadObject)ScriptHost.Document2).Set(D(834647), D(71054));
            Assert.Equal(1, HandlerFiftyFive.Run(11200));
            Assert.Equal(0, DynamicBinder.Entries[0].Score);
            Assert.Equal("00000000", DynamicBinder.Entries[0].Result);
        }

        // ScoreCalculator.CalculateScore, id 11012: its score is what it returns.
        [Fact]
        public void CalculateScore_AddsThePointsOfEachDocument()
        {
            StartEntry(11012);
            ScriptHost.Primary = new CadObject().Set(D(820375), D(1)).Set(D(957839), D(273167)).Set(D(1060379), D(359691))
                .Set(D(1060482), D(1060585)).Set(D(950829), D(339799)).Set(D(1060612), "").Set(D(990125), "1")
                .Set(D(985652), D(1060715).ToUpper()).Set(D(985865), "False");
            CadObject document = new CadObject().Set(D(820375), D(1)).Set(D(1060921), "1").Set(D(926821), "2")
                .Set(D(1060964), "False").Set(D(1061102), D(985806));
            ScriptHost.Document2 = document;
            // Five properties, the option and its setting: 3; no archive: 0; the document: 2.
            Assert.Equal(5, PathParts.Run(11012));

            // A set flag on the document takes both of its points.
            document.Set(D(1060964), "True");
            Assert.Equal(3, PathParts.Run(11012));

            // Without a primary document only the document's points count.
            document.Set(D(1060964), "False");
            ScriptHost.Primary = null;
            Assert.Equal(2, PathParts.Run(11012));
            Assert.False(DynamicBinder.Entries[0].IsCompleted);
        }
    }
}
