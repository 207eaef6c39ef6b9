using System;
using System.IO;
using Microsoft.Office.Interop.Word;
using Xunit;
using WordApp = Microsoft.Office.Interop.Word.Application;

namespace Validation.Tests
{
    // In exam mode a Word check prints a wrong document with its partial score; the print capture
    // (configured the way its installer does, into PrintJob's capture folder) takes the job.
    public class WordPrintTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "wordprint-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public WordPrintTests()
        {
            StateHolder.TempPath = folder;
            PrintCapture.CapturePrinter.OutputFolder = PrintJob.CaptureFolder;
            StateHolder.Kind2 = S(175247);
            StateHolder.BasePath2 = folder;
            StateHolder.AccessVersion = S(1986);
            StateHolder.ResultIndex = 0;
            StateHolder.ChartType = 0;
            MissingArgs.Overrides.Locked = false;
        }

        public void Dispose()
        {
            StateHolder.Kind2 = "";
            PrintCapture.CapturePrinter.OutputFolder = null;
            try { Directory.Delete(folder, true); } catch { }
        }

        private static string S(int id) { return StringTable.Decode(id); }

        // The candidate's saved page layout document (1013): landscape or not, one centred title.
        private void SaveLayout(WdOrientation orientation)
        {
            WordApp app = new WordApp();
            app.ActivePrinter = S(92486);
            MissingArgs.WordApplication = app;
            MissingArgs.ActiveDocument = null;
            Document document = app.Documents.Add();
            document.Range().Text = S(9) + "\r";
            WordChecksTests.LayOut(document, orientation);
            document.SaveAs(folder + S(172243) + S(260467));
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 1013, Points = new[] { 10 } } };
        }

        [Fact]
        public void WrongDocumentIsPrintedWithItsPartialScore()
        {
            SaveLayout(WdOrientation.wdOrientLandscape);
            Assert.Equal(10, MissingArgs.Run(1013));
            Assert.Equal(10, DynamicBinder.Entries[0].Score);
            Assert.False(Directory.Exists(PrintJob.CaptureFolder));

            SaveLayout(WdOrientation.wdOrientPortrait);
            Assert.Equal(3, MissingArgs.Run(1013));
            Assert.False(DynamicBinder.Entries[0].IsCompleted);
            Assert.Single(Directory.GetFiles(PrintJob.CaptureFolder, "*.prn"));
            Assert.True(PrintJob.Find(S(92486), S(9), "", "", "", ""));
            Assert.Equal(S(92486), PrintJob.Config.PrinterName);
        }

        [Fact]
        public void SplitOutlineWhoseThirdListIsNotNumberedIsPrinted()
        {
            WordApp app = new WordApp();
            app.ActivePrinter = S(92486);
            MissingArgs.WordApplication = app;
            MissingArgs.ActiveDocument = null;
            // Lists of 12 numbered items, 4 bullets (blue, 16 points), 5 and 2 items.
            Document document = app.Documents.Add();
            document.Range().Text = S(1527855) + "\r" + string.Concat(System.Linq.Enumerable.Repeat(S(1) + "\r", 22));
            document.Range(0, document.Paragraphs[12].Range.End).ListFormat.ApplyNumberDefault();
            document.Range(document.Paragraphs[13].Range.Start, document.Paragraphs[16].Range.End).ListFormat.ApplyBulletDefault();
            Font font = document.Lists[2].ListTemplate.ListLevels[1].Font;
            font.Color = (WdColor)16711680;
            font.Size = 16;
            document.Range(document.Paragraphs[17].Range.Start, document.Paragraphs[21].Range.End).ListFormat.ApplyBulletDefault();
            document.Range(document.Paragraphs[22].Range.Start, document.Paragraphs[23].Range.End).ListFormat.ApplyNumberDefault();
            document.SaveAs(folder + S(172243) + S(260467));
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 1016, Points = new[] { 10 } } };
            // The third list is bulleted: 1718-1721 fail, and the six points earned are printed.
            Assert.Equal(6, MissingArgs.Run(1016));
            Assert.False(DynamicBinder.Entries[0].IsCompleted);
            Assert.Single(Directory.GetFiles(PrintJob.CaptureFolder, "*.prn"));
        }
    }
}
