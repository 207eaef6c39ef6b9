using Xunit;

namespace Validation.Tests
{
    public class UnitLookupTests
    {
        private static string D(int id)
        {
            return StringTable.Decode(id);
        }

        [Fact]
        public void LookupUnit_GivesTheStandardFormOrTheFallback()
        {
            Assert.Equal(D(4662), UnitLookup.LookupUnit(D(1439)));
            Assert.Equal(D(4662), UnitLookup.LookupUnit(D(1446)));
            // The removed text goes before the name is lowercased; case does not matter after that.
            Assert.Equal(D(4740), UnitLookup.LookupUnit(D(1458).ToUpper() + D(1005)));
            // Removal is case-sensitive, so the text in another case stays and the name is unknown.
            Assert.Equal(D(4691), UnitLookup.LookupUnit(D(1458) + D(1005).ToUpper()));
            Assert.Equal(D(4691), UnitLookup.LookupUnit(""));
        }
    }
}
