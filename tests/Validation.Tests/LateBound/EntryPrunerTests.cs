using System.Collections.Generic;
using Xunit;

namespace Validation.Tests
{
    // EntryPruner.RunCommand (AppType 16) shows windows and uses the WPF clipboard, so it cannot run
    // here; its pruning of the check entries can.
    public class EntryPrunerTests
    {
        [Fact]
        public void PruneUnusedEntries_DropsTheEntriesThatAskForNoChange()
        {
            EntryPruner.Entries = new Dictionary<string, object[]>
            {
                { StringTable.Decode(1151142), new object[] { 10, 10, StringTable.Decode(22427) } },
                { StringTable.Decode(1151151), new object[] { 40, 47, StringTable.Decode(26328) } },
                { StringTable.Decode(1151309), new object[] { 3.5, 3.5, StringTable.Decode(22427) } },
            };
            EntryPruner.EntryCount = 0;
            EntryPruner.PruneUnusedEntries();
            Assert.Equal(new[] { StringTable.Decode(1151151) }, new List<string>(EntryPruner.Entries.Keys));
            Assert.Equal(1, EntryPruner.EntryCount);

            EntryPruner.Entries = null;
            EntryPruner.PruneUnusedEntries();
            Assert.Null(EntryPruner.Entries);
        }
    }
}
