using System;
using System.Linq;
using Microsoft.Office.Interop.Access;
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

        // The table checks of entries 3015 to 3017 grade the learner's open project; a batch run
        // with failures returns the points counted.
        private static Database Project(string file)
        {
            StateHolder.DatabasePath = "/exam/";
            return new Database { Name = "/exam/" + file };
        }

        private static int RunBatch(int entryId, Database database)
        {
            Application application = Start(entryId, S(36425), database);
            application.Visible = true;
            DynamicCallSites3.ConfigConstants.ResetCountOnFail = false;
            MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
            StateHolder.IsBatch = true;
            try
            {
                return DynamicCallSites3.Run(entryId);
            }
            finally
            {
                StateHolder.IsBatch = false;
            }
        }

        private static TableDef TodaysTable(string name, params Field[] fields)
        {
            TableDef table = Table(name, fields);
            table.DateCreated = DateTime.Now;
            return table;
        }

        /// <summary>An index on one field, whose Fields answer the member the checks read with the count text.</summary>
        private static Index SingleFieldIndex(string field, bool primary, bool unique)
        {
            Fields fields = new Fields();
            fields.Add(Field(field, 4, 4, 1));
            fields.Set(S(93794), S(16461));
            return new Index { Name = field, Primary = primary, Unique = unique, Fields = fields };
        }

        private static TableDef KeyGuidValueTable(string name, bool guidIndexUnique)
        {
            TableDef table = TodaysTable(name, Field("Id", 4, 4, 17), Field("G", 4, 4, 1), Field("V", 10, 50, 2));
            table.Indexes.Add(SingleFieldIndex("Id", true, true));
            table.Indexes.Add(SingleFieldIndex("G", false, guidIndexUnique));
            return table;
        }

        [Fact]
        public void CreatedToday_GuidFieldIndexUnique_Fails659()
        {
            Database database = Project(S(175295) + S(150668));
            database.TableDefs.Add(KeyGuidValueTable("T", true));
            database.Results[S(175470) + "T" + S(38086)] = new DataRows("Id", "G", "V");

            Assert.Equal(5, RunBatch(3016, database));
            Assert.False(MaintenanceRunner.Records.Single(record => record.Step == 659).Passed);
        }

        [Fact]
        public void CreatedToday_TableWithoutIndexesFirst_TheNextTableIsGradedToo()
        {
            Database database = Project(S(175295) + S(150668));
            database.TableDefs.Add(TodaysTable("T1", Field("A", 10, 50, 2), Field("B", 10, 50, 2)));
            database.TableDefs.Add(KeyGuidValueTable("T2", false));
            database.Results[S(175470) + "T1" + S(38086)] = new DataRows("A", "B");
            database.Results[S(175470) + "T2" + S(38086)] = new DataRows("Id", "G", "V");

            Assert.Equal(10, RunBatch(3016, database));
        }

        // The second table has no text field and a row: it is graded by its own fields, not the
        // first table's names and flags.
        [Fact]
        public void CreatedToday_SecondTableWithOtherFields_IsGradedByItsOwn()
        {
            Database database = Project(S(175295) + S(150668));
            database.TableDefs.Add(KeyGuidValueTable("T1", false));
            TableDef second = TodaysTable("T2", Field("K", 4, 4, 17), Field("N", 4, 4, 1));
            second.Indexes.Add(SingleFieldIndex("K", true, true));
            database.TableDefs.Add(second);
            database.Results[S(175470) + "T1" + S(38086)] = new DataRows("Id", "G", "V");
            database.Results[S(175470) + "T2" + S(38086)] = new DataRows("K", "N").Add(1, 2);

            Assert.Equal(10, RunBatch(3016, database));
        }

        [Fact]
        public void Tables_TableWithoutIndexesFirst_TheBetterNextTableCounts()
        {
            Database database = Project(S(175295) + S(150668));
            database.TableDefs.Add(TodaysTable("T1", Field("A", 10, 50, 2), Field("B", 10, 50, 2), Field("C", 10, 50, 2)));
            TableDef second = TodaysTable("T2", Field("Id", 4, 4, 17), Field("N", 4, 4, 1), Field("D", 8, 8, 1));
            second.Indexes.Add(SingleFieldIndex("Id", true, true));
            database.TableDefs.Add(second);
            database.Results[S(175470) + "T1" + S(38086)] = new DataRows("A", "B", "C");
            database.Results[S(175470) + "T2" + S(38086)] = new DataRows("Id", "N", "D").Add(1, S(16461), S(16461));

            Assert.Equal(7, RunBatch(3017, database));
        }

        [Fact]
        public void SimilarName_NinthFieldPlainText_Fails611AndGradesOn()
        {
            Database database = Project(S(115500) + S(36430) + S(150668));
            TableDef table = Table(S(38319));
            for (int i = 1; i <= 8; i++)
            {
                table.Fields.Add(Field("F" + i, 10, 50, 2));
            }
            table.Fields.Add(Field(S(71093), 10, 50, 2));
            database.TableDefs.Add(table);
            database.Results[S(151546) + S(38319)] = new DataRows("F1");

            Assert.NotEqual(0, RunBatch(3015, database));
            Assert.False(MaintenanceRunner.Records.Single(record => record.Step == 611).Passed);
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
