using System.Linq;
using Microsoft.Office.Interop.Access;
using Microsoft.Office.Interop.Access.Dao;
using Xunit;
using static Validation.Tests.AccessSetup;

namespace Validation.Tests
{
    // Maintenance checks (messages per failed step, full points only for a clean run) and audits
    // that record their findings, through DynamicCallSites3.Run.
    public class AccessAuditChecksTests
    {
        // UpgradeTableSchema grades the learner's open project: a whole-number field and a date
        // field in the table it names.
        private static void UpgradeDatabase(bool withDateField)
        {
            StateHolder.DatabasePath = "/exam/";
            Database database = new Database { Name = "/exam/" + S(115500) + S(150668) };
            TableDef table = Table(S(175621), Field(S(175634), 4, 4, 1));
            if (withDateField)
            {
                table.Fields.Add(Field(S(175661), 8, 8, 1));
            }
            database.TableDefs.Add(table);
            Application application = Start(3018, S(36425), database);
            application.Visible = true;
            Entry.Points = new[] { 5 };
            DynamicCallSites3.ConfigConstants.ResetCountOnFail = false;
        }

        [Fact]
        public void Upgrade_BothFieldsAsAsked_ReportsTheFullPoints()
        {
            UpgradeDatabase(true);
            StateHolder.IsBatch = true;
            try
            {
                Assert.Equal(5, DynamicCallSites3.Run(3018));
                Assert.Equal(5, Entry.Score);
                Assert.Equal("5", Entry.Result);
            }
            finally
            {
                StateHolder.IsBatch = false;
            }
        }

        [Fact]
        public void Upgrade_DateFieldMissing_ReturnsThePartialCountWithoutReporting()
        {
            UpgradeDatabase(false);
            StateHolder.IsBatch = true;
            try
            {
                Assert.Equal(1, DynamicCallSites3.Run(3018));
                Assert.False(Entry.IsCompleted);
            }
            finally
            {
                StateHolder.IsBatch = false;
            }
        }

        [Fact]
        public void Upgrade_AccessNotShown_ScoresNothing()
        {
            UpgradeDatabase(true);
            DynamicCallSites3.Application2.Visible = false;

            Assert.Equal(0, DynamicCallSites3.Run(3018));
            Assert.False(Entry.IsCompleted);
        }

        // AuditDatabase restarts Access, opens the file afresh and records a finding for each
        // criterion met: 4 (the expected table and not the old one), 7 (a table without validation
        // rule or text), 8 (the expected table holds five records) and 13 (no modules).
        private static string AuditFile(int records, string validationRule, bool oldTableToo)
        {
            StateHolder.DatabasePath = "/exam/";
            string path = "/exam/" + S(119034);
            Database database = new Database { Name = path };
            TableDef table = Table(S(38319), Field("Id", 4, 4, 17));
            table.ValidationRule = validationRule;
            for (int i = 0; i < records; i++)
            {
                table.Rows.Add(i);
            }
            database.TableDefs.Add(table);
            if (oldTableToo)
            {
                database.TableDefs.Add(new TableDef { Name = S(201127), ValidationRule = validationRule });
            }
            Application.Files[path] = database;
            Start(3040, S(36425), new Database());
            Diagnostics2.FindingRecorder = new Diagnostics2();
            return path;
        }

        [Fact]
        public void Audit_DatabaseAsAsked_RecordsItsFindings()
        {
            string path = AuditFile(5, "", false);
            try
            {
                Assert.Equal(4, DynamicCallSites3.Run(3040));
                Assert.Equal(4, Entry.Score);
                Assert.Equal(new[] { 4, 7, 8, 13 }, Diagnostics2.FindingRecorder.Findings.Keys.OrderBy(step => step).ToArray());
            }
            finally
            {
                Application.Files.Remove(path);
            }
        }

        [Fact]
        public void Audit_OldTableKeptAndRulesSet_RecordsOnlyTheModulesFinding()
        {
            string path = AuditFile(4, "> 0", true);
            try
            {
                Assert.Equal(1, DynamicCallSites3.Run(3040));
                Assert.Equal(1, Entry.Score);
                Assert.Equal(new[] { 13 }, Diagnostics2.FindingRecorder.Findings.Keys.ToArray());
            }
            finally
            {
                Application.Files.Remove(path);
            }
        }

        // AuditDatabase reads each form it opens as Forms[0]: a form with fewer than four controls
        // (no navigation button) is closed as well, so the navigation form after it scores 28.
        [Fact]
        public void Audit_SmallFormBeforeTheNavigationForm_RecordsItsFinding()
        {
            string path = AuditFile(5, "", false);
            StateHolder.AccessVersion = S(17179);
            Form small = new Form { Name = "Small" };
            small.get_Section(0).Controls.Add(new LabelClass { Name = "Label" });
            Form navigation = new Form { Name = S(135339) };
            for (int i = 0; i < 3; i++)
            {
                navigation.get_Section(0).Controls.Add(new LabelClass { Name = "Label" + i });
            }
            navigation.get_Section(0).Controls.Add(new NavigationButtonClass { Name = "Button" });
            Application.Files[path].FormDesigns.AddRange(new[] { small, navigation });
            try
            {
                DynamicCallSites3.Run(3040);
                Assert.True(Diagnostics2.FindingRecorder.Findings.ContainsKey(28));
            }
            finally
            {
                Application.Files.Remove(path);
            }
        }

        // ValidateDatabase records 24 when its form's button with the expected caption runs the
        // expected query, whatever button comes before it.
        [Fact]
        public void Validate_ButtonAfterAnotherButton_RecordsItsFinding()
        {
            foreach (bool older in new[] { false, true })
            {
                StateHolder.DatabasePath = "/exam/";
                string path = "/exam/" + S(older ? 118969 : 119034);
                Database database = new Database { Name = path };
                Form form = new Form { Name = S(older ? 38365 : 38319) };
                CommandButtonClass button = new CommandButtonClass { Name = "Run", Caption = S(older ? 132727 : 132654) };
                button.Properties.Add(new Property { Name = S(132679), Value = S(132708) + "(" + S(older ? 122647 : 129013) + ")" });
                form.get_Section(0).Controls.Add(new CommandButtonClass { Name = "Close" });
                form.get_Section(0).Controls.Add(button);
                database.FormDesigns.Add(form);
                Application.Files[path] = database;
                Start(3012, S(older ? 1986 : 36425), new Database());
                Diagnostics2.FindingRecorder = new Diagnostics2();
                try
                {
                    DynamicCallSites3.Run(3012);
                    Assert.True(Diagnostics2.FindingRecorder.Findings.ContainsKey(24));
                }
                finally
                {
                    Application.Files.Remove(path);
                }
            }
        }

        [Fact]
        public void Audit_FileMissing_ScoresNothing()
        {
            AuditFile(5, "", false);
            Application.Files.Clear();

            Assert.Equal(0, DynamicCallSites3.Run(3040));
            Assert.False(Entry.IsCompleted);
            Assert.Empty(Diagnostics2.FindingRecorder.Findings);
        }
    }
}
