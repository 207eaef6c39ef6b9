using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Xunit;
using ExcelApp = Microsoft.Office.Interop.Excel.ApplicationClass;

namespace Validation.Tests
{
    // The project exams run through ExcelGrader.Evaluate (ids 16500 on, as ProgressCalculator.ProcessEntry
    // calls it) and the multi-application checks through HandlerNinetyTwo.Run (AppType 92). The resets of
    // the project folders show a WPF message box when a folder cannot be deleted, so Mono cannot run them.
    public class SessionsTests
    {
        private static string S(int id) { return StringTable.Decode(id); }

        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sessions-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder + Path.DirectorySeparatorChar;
        }

        private static DynamicBinder.MOS2016_PROJECT Project(bool attempted, int tasks, int grade)
        {
            DynamicBinder.MOS2016_PROJECT project = new DynamicBinder.MOS2016_PROJECT { Attempted = attempted };
            for (int i = 0; i < tasks; i++)
            {
                project.Tasks.Add(new DynamicBinder.MOS2016_TASK { Grade = grade });
            }
            return project;
        }

        [Fact]
        public void OpenedProjectGradedFromItsWorkbook()
        {
            // Exam 16514: its grader reads project 1 from the open workbook whose path holds the project's marker.
            StateHolder.AccessVersion = S(36425);
            StateHolder.ResultIndex = 0;
            DynamicBinder.MOS2016_PROJECT first = Project(true, 7, 1);
            DynamicBinder.MOS2016_PROJECT second = Project(false, 6, 1);
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 16514, Projects = new List<DynamicBinder.MOS2016_PROJECT> { first, second } } };
            ExcelApp app = new ExcelApp();
            ExcelHost.Application2 = app;
            Workbook book = app.Workbooks.Add();
            book.SaveAs(Path.Combine(NewFolder(), S(714074) + "1", "book.xlsx"));
            Worksheet sheet = (Worksheet)book.Worksheets[1];
            sheet.Name = S(273608);
            ((Range)sheet.Cells[120, 4]).NumberFormat = "0" + S(714210);
            app.ShowDevTools = false;

            ExcelGrader grader = new ExcelGrader(false);
            grader.Evaluate(16514, 0, false);

            Assert.Equal(1, first.Tasks[2].Grade);
            Assert.Equal(0, first.Tasks[4].Grade);
            Assert.Equal(1, first.Grade);
            Assert.True(first.Graded);
            // A project the candidate never opened keeps its grades.
            Assert.False(second.Graded);
            Assert.Equal(0, second.Grade);
            Assert.True(second.Tasks.All(t => t.Grade == 1));
            Assert.True(grader.NeedsRetry());
        }

        private static int RunChecks(string first, string second)
        {
            string database = NewFolder();
            StateHolder.DatabasePath = database;
            StateHolder.OutputFolder = NewFolder();
            StateHolder.LocalRootPath = database;
            StateHolder.State = Difficulty.PrinterStates.None;
            StateHolder.ResultIndex = 0;
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 11303 } };
            MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
            MaintenanceRunner.SharedFlags = new int[1];
            MissingArgs.WordApplication = null;
            SlideColorizer.PowerPointApp = null;
            SlideColorizer.Presentation = null;
            OutlookConfigurator.CurrentMailItem = null;
            ExcelApp app = new ExcelApp();
            ExcelHost.Application2 = app;
            Workbook book = app.Workbooks.Add();
            book.SaveAs(database + S(259206));
            Worksheet sheet = (Worksheet)book.Worksheets[1];
            sheet.Cells[6, 3] = first;
            sheet.Cells[5, 5] = second;
            return HandlerNinetyTwo.Run(11303);
        }

        private static bool Passed(int step)
        {
            return MaintenanceRunner.Records.Any(r => r.Step == step && r.Passed);
        }

        [Fact]
        public void RunChecksGradesTheOpenWorkbook()
        {
            // Only the workbook is there: its two cells earn the one point; the document, the
            // presentation, the file list and the mail are missing.
            Assert.Equal(1, RunChecks(S(96965), S(259257)));
            Assert.True(Passed(1328));
            Assert.True(Passed(1322));
            Assert.False(Passed(1321));

            Assert.Equal(0, RunChecks(S(259257), S(96965)));
            Assert.True(Passed(1328));
            Assert.False(Passed(1322));
        }
    }
}
