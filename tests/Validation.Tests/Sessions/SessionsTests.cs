using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Xunit;
using ExcelApp = Microsoft.Office.Interop.Excel.ApplicationClass;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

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

        // The entry's count projects: the one numbered number (from 1) is the only one the candidate opened.
        private static DynamicBinder.MOS2016_PROJECT Opened(int id, int number, int count)
        {
            List<DynamicBinder.MOS2016_PROJECT> projects = new List<DynamicBinder.MOS2016_PROJECT>();
            for (int i = 1; i <= count; i++)
            {
                projects.Add(Project(i == number, 7, 0));
            }
            StateHolder.ResultIndex = 0;
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = id, Projects = projects } };
            return projects[number - 1];
        }

        // A new Excel, held by ExcelHost, with one workbook saved in folder (under a new folder).
        private static Workbook OpenBook(string folder)
        {
            ExcelApp app = new ExcelApp();
            ExcelHost.Application2 = app;
            Workbook book = app.Workbooks.Add();
            book.SaveAs(Path.Combine(NewFolder(), folder, "book.xlsx"));
            return book;
        }

        [Fact]
        public void WorkbookProtectedWithAnotherPasswordIsStillGraded()
        {
            // Exam 16514, project 4: the candidate protected the structure with a password of
            // their own; the exported file still earns its task and the total is counted.
            StateHolder.AccessVersion = S(36425);
            StateHolder.OutputFolder = NewFolder();
            DynamicBinder.MOS2016_PROJECT fourth = Opened(16514, 4, 5);
            OpenBook(S(714074) + "4").Protect("mine", true);
            File.WriteAllText(StateHolder.OutputFolder + S(716357) + S(716027) + S(315968), "");

            new ExcelGrader(false).Evaluate(16514, 0, false);

            Assert.Equal(1, fourth.Tasks[0].Grade);
            Assert.Equal(1, fourth.Grade);

            // Exam 16501, project 4: the same, counted from tasks that all fail.
            StateHolder.AccessVersion = "chart color";
            fourth = Opened(16501, 4, 5);
            fourth.Grade = 3;
            OpenBook("TASK4").Protect("mine", true);

            new ExcelGrader(false).Evaluate(16501, 0, false);

            Assert.Equal(0, fourth.Grade);
            Assert.True(fourth.Graded);
        }

        [Fact]
        public void MissingLinkedWorkbookLeavesTheOtherTasksGraded()
        {
            // Exam 16509, project 4: the second workbook is neither open nor on disk; the table
            // task of the project's own workbook is still graded.
            StateHolder.AccessVersion = S(36425);
            StateHolder.DatabasePath = NewFolder();
            DynamicBinder.MOS2016_PROJECT fourth = Opened(16509, 4, 5);
            Worksheet sheet = (Worksheet)OpenBook(S(714074) + "4").Worksheets[1];
            sheet.Name = S(715967);
            sheet.ListObjects.Add(XlListObjectSourceType.xlSrcRange, sheet.Range["A1:B3"]).Name = S(738475);

            new ExcelGrader(false).Evaluate(16509, 0, false);

            Assert.Equal(0, fourth.Tasks[1].Grade);
            Assert.Equal(1, fourth.Tasks[2].Grade);
            Assert.Equal(1, fourth.Grade);
        }

        [Fact]
        public void BlankSlideAndOneBasedShowIdsInProjectSeven()
        {
            // Exams 16500 and 16511, project 7: the deck ends with a blank slide, and its custom
            // show holds the expected three slides, its ids handed over from 1 as PowerPoint does.
            StateHolder.AccessVersion = S(36425);
            foreach (int exam in new[] { 16500, 16511 })
            {
                DynamicBinder.MOS2016_PROJECT seventh = Opened(exam, 7, 7);
                PowerPoint.Presentation deck = new PowerPoint.Presentation { FullName = Path.Combine(NewFolder(), S(729059) + "7.pptx") };
                deck.Slides.Add();
                deck.Slides.Add();
                Array ids = Array.CreateInstance(typeof(object), new[] { 3 }, new[] { 1 });
                ids.SetValue(260, 1);
                ids.SetValue(264, 2);
                ids.SetValue(262, 3);
                deck.SlideShowSettings.NamedSlideShows.Add(new PowerPoint.NamedSlideShow { Name = S(286309), SlideIDs = ids });
                SlideColorizer.PowerPointApp = new PowerPoint.ApplicationClass();
                SlideColorizer.PowerPointApp.Presentations.Attach(deck);

                new ExcelGrader(false).Evaluate(exam, 0, false);

                Assert.Equal(1, seventh.Tasks[2].Grade);
                Assert.Equal(1, seventh.Grade);
            }
        }

        [Fact]
        public void DateStoredAsTextEarnsItsTask()
        {
            // Exam 16501, project 1: the first date of column E is typed as text, with an
            // apostrophe in front.
            StateHolder.AccessVersion = "formatted data";
            DynamicBinder.MOS2016_PROJECT first = Opened(16501, 1, 5);
            Worksheet sheet = (Worksheet)OpenBook("TASK1").Worksheets[1];
            sheet.Name = "OrderDate";
            sheet.Cells[1, 5] = "y";
            sheet.Cells[2, 5] = "'3/15/2008";

            new ExcelGrader(false).Evaluate(16501, 0, false);

            Assert.Equal(1, first.Tasks[1].Grade);
        }

        private static int RunChecks(string first, string second, PowerPoint.Presentation deck = null)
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
            if (deck != null)
            {
                // The deck is open in the PowerPoint held, under the name the check looks for.
                deck.FullName = database + S(259667);
                SlideColorizer.PowerPointApp = new PowerPoint.ApplicationClass();
                SlideColorizer.PowerPointApp.Presentations.Attach(deck);
            }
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

        [Fact]
        public void RunChecksGoesOnPastADeckOfOneSlide()
        {
            // The deck's checks read slides 2 to 4: a deck of one slide fails the deck (1338), and
            // the workbook's point and the checks after the deck's still count.
            PowerPoint.Presentation deck = new PowerPoint.Presentation();
            deck.Slides.Add();
            Assert.Equal(1, RunChecks(S(96965), S(259257), deck));
            Assert.True(MaintenanceRunner.Records.Any(r => r.Step == 1338 && !r.Passed));
            Assert.True(MaintenanceRunner.Records.Any(r => r.Step == 1341 && !r.Passed));
        }

        [Fact]
        public void ValidateDocumentsFailsABlankD3()
        {
            // The multi-document check 11302 reads D3 of the active sheet: a blank D3 fails 4906.
            StateHolder.OutputFolder = NewFolder();
            StateHolder.DatabasePath = NewFolder();
            MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
            MissingArgs.ActiveDocument = null;
            ExcelApp app = new ExcelApp();
            ExcelHost.Application2 = app;
            ExcelHost.ActiveWorkbook = app.Workbooks.Add();
            ((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[2, 9] = S(271440);
            HandlerNinetyTwo.Run(11302);
            Assert.True(Passed(4905));
            Assert.True(MaintenanceRunner.Records.Any(r => r.Step == 4906 && !r.Passed));
        }
    }
}
