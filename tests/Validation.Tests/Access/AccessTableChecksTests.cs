using Microsoft.Office.Interop.Access.Dao;
using Xunit;
using static Validation.Tests.AccessSetup;

namespace Validation.Tests
{
    // Table, index, relation, query and data checks of the Access part, run through
    // DynamicCallSites3.Run against a database built in the Access stand-in.
    public class AccessTableChecksTests
    {
        private static Database SchemaDatabase(short textType, int textSize)
        {
            Database database = new Database();
            TableDef table = Table(S(36699),
                Field(S(36712), 4, 4, 17),
                Field(S(36729), textType, textSize, 2),
                Field(S(36748), 4, 4, 1));
            table.Indexes.Add(new Index { Name = S(36794), Required = false });
            table.Indexes.Add(new Index { Name = S(36773), Primary = true, Unique = true, Required = true });
            database.TableDefs.Add(table);
            return database;
        }

        [Fact]
        public void Schema_FieldsAndIndexesAsAsked_ScoreAllEighteenPoints()
        {
            Start(3001, S(36425), SchemaDatabase(10, 50));

            Assert.Equal(1, DynamicCallSites3.Run(3001));
            Assert.Equal(18, Entry.Score);
            Assert.Equal("1621441818014418054144", Entry.Result);
        }

        [Fact]
        public void Schema_MemoInsteadOfTextField_LosesTypeAndSizePoints()
        {
            Start(3001, S(36425), SchemaDatabase(12, 0));

            Assert.Equal(1, DynamicCallSites3.Run(3001));
            Assert.Equal(16, Entry.Score);
        }

        [Fact]
        public void Schema_SecondVariantWithThePrimaryIndexListedSecond_ScoresAllEighteenPoints()
        {
            Database database = new Database();
            TableDef table = Table(S(36811),
                Field(S(36828), 4, 4, 17),
                Field(S(36861), 10, 50, 2),
                Field(S(36886), 4, 4, 1));
            table.Indexes.Add(new Index { Name = "a", Required = false, Fields = S(36917) });
            table.Indexes.Add(new Index { Name = "b", Primary = true, Unique = true, Required = true, Fields = S(36917) });
            database.TableDefs.Add(table);
            Start(3001, S(1986), database);

            Assert.Equal(1, DynamicCallSites3.Run(3001));
            Assert.Equal(18, Entry.Score);
        }

        [Fact]
        public void Schema_EmptyDatabase_ReportsZero()
        {
            Start(3001, S(36425), new Database());

            Assert.Equal(1, DynamicCallSites3.Run(3001));
            Assert.Equal(0, Entry.Score);
            Assert.Equal("00000000", Entry.Result);
        }

        private static Database IndexDatabase(int indexes)
        {
            Database database = new Database();
            TableDef table = Table(S(47443), Field(S(47460), 4, 4, 1));
            table.Indexes.Add(new Index { Name = S(47460), Unique = true });
            for (int i = 1; i < indexes; i++)
            {
                table.Indexes.Add(new Index { Name = "Index" + i });
            }
            database.TableDefs.Add(table);
            return database;
        }

        [Fact]
        public void Indexes_TwoWithTheNamedOneUnique_Pass()
        {
            Start(3023, S(36425), IndexDatabase(2));

            Assert.Equal(1, DynamicCallSites3.Run(3023));
            Assert.Equal(1, Entry.Score);
            Assert.Equal("3TrueTrue1True", Entry.Result);
        }

        [Fact]
        public void Indexes_OneTooMany_Fail()
        {
            Start(3023, S(36425), IndexDatabase(3));

            Assert.Equal(1, DynamicCallSites3.Run(3023));
            Assert.Equal(0, Entry.Score);
            Assert.Equal("00", Entry.Result);
        }

        private static Database RelationDatabase(string foreignName, int attributes)
        {
            Database database = new Database();
            Relation relation = new Relation { Name = "r", Table = S(47443), ForeignTable = S(48272), Attributes = attributes };
            relation.Fields.Add(new Field { Name = S(48187), ForeignName = foreignName });
            database.Relations.Add(relation);
            return database;
        }

        [Fact]
        public void Relation_OnTheKeyFieldWithIntegrity_Scores()
        {
            Start(3004, S(36425), RelationDatabase(S(48187), 3));

            Assert.Equal(1, DynamicCallSites3.Run(3004));
            Assert.Equal(1, Entry.Score);
            Assert.Equal("1" + S(48187) + S(48187) + S(48187) + "1", Entry.Result);
        }

        [Fact]
        public void Relation_WithOtherAttributes_ScoresZeroButNamesTheField()
        {
            Start(3004, S(36425), RelationDatabase(S(48187), 1));

            Assert.Equal(1, DynamicCallSites3.Run(3004));
            Assert.Equal(0, Entry.Score);
            Assert.Equal("0" + S(48187) + S(48187) + S(48187) + "0", Entry.Result);
        }

        private static Database QueryDatabase(string sql, params object[] rows)
        {
            Database database = new Database();
            database.QueryDefs.Add(new QueryDef { Name = S(100637), SQL = sql });
            database.Results[S(100697) + S(47443)] = Column(S(100989), rows);
            return database;
        }

        [Fact]
        public void QueryDefinition_SameSqlLaidOutDifferently_AndNoRows_Passes()
        {
            // Access keeps its own line breaks, spacing and case; the comparison ignores them.
            Start(3005, S(36425), QueryDatabase(S(100655).ToUpper() + "\r\n   " + S(85123) + "  \r\n"));

            Assert.Equal(1, DynamicCallSites3.Run(3005));
            Assert.Equal(1, Entry.Score);
            Assert.Equal("7", Entry.Result);
        }

        [Fact]
        public void QueryDefinition_QueryStillReturnsRows_Fails()
        {
            Start(3005, S(36425), QueryDatabase(S(100655) + "\r\n" + S(85123), 1));

            Assert.Equal(1, DynamicCallSites3.Run(3005));
            Assert.Equal(0, Entry.Score);
            Assert.Equal("3", Entry.Result);
        }

        [Fact]
        public void QueryDefinition_SqlWithTheLinesRunTogether_DoesNotMatch()
        {
            Start(3005, S(36425), QueryDatabase(S(100655) + " " + S(85123)));

            Assert.Equal(1, DynamicCallSites3.Run(3005));
            Assert.Equal(0, Entry.Score);
            Assert.Equal("3", Entry.Result);
        }

        private static Database TotalsDatabase(double filteredTotal)
        {
            Database database = new Database();
            database.QueryDefs.Add(new QueryDef
            {
                Name = S(101177),
                SQL = S(101207) + "\r\n" + S(101276) + "\"" + S(101323) + "\"" + S(41953) + "\r\n"
            });
            database.Results[S(101419) + S(48196) + S(101442) + S(47443) + S(100910) + S(47460) + S(101469)] = Column(S(100989), filteredTotal);
            database.Results[S(101419) + S(48196) + S(101442) + S(47443)] = Column(S(100989), 207.6);
            return database;
        }

        [Fact]
        public void Totals_QueryAndBothSumsAsExpected_Pass()
        {
            Start(3008, S(36425), TotalsDatabase(140.05));

            Assert.Equal(1, DynamicCallSites3.Run(3008));
            Assert.Equal(1, Entry.Score);
            Assert.Equal("213331", Entry.Result);
        }

        [Fact]
        public void Totals_FilteredSumOutsideTolerance_Fails()
        {
            Start(3008, S(36425), TotalsDatabase(141.1));

            Assert.Equal(1, DynamicCallSites3.Run(3008));
            Assert.Equal(0, Entry.Score);
            Assert.Equal("122220", Entry.Result);
        }

        [Fact]
        public void NoApplication_NothingIsReported()
        {
            Start(3001, S(36425), new Database());
            DynamicCallSites3.Application2 = null;

            Assert.Equal(0, DynamicCallSites3.Run(3001));
            Assert.False(Entry.IsCompleted);
        }

        [Fact]
        public void UnknownEntry_RunsNoCheck()
        {
            Start(3051, S(36425), SchemaDatabase(10, 50));

            Assert.Equal(0, DynamicCallSites3.Run(3051));
            Assert.False(Entry.IsCompleted);
        }
    }
}
