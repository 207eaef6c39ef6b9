using System;
using System.IO;
using Microsoft.Office.Interop.PowerPoint;
using Xunit;

namespace Validation.Tests
{
    // In exam mode a PowerPoint check prints a wrong presentation with its partial score; the print
    // capture (configured the way its installer does, into PrintJob's capture folder) takes the job.
    public class SlidePrintTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "slideprint-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public SlidePrintTests()
        {
            Directory.CreateDirectory(folder);
            StateHolder.TempPath = folder;
            PrintCapture.CapturePrinter.OutputFolder = PrintJob.CaptureFolder;
            StateHolder.Kind2 = S(175247);
            StateHolder.DatabasePath = folder;
            StateHolder.AccessVersion = S(1986);
            StateHolder.ResultIndex = 0;
            SlideChecker.SlideCheckEnabled = false;
            SlideChecker.ShapeCheckEnabled = false;
            SlideChecker.ExportCheckEnabled = false;
            SlideColorizer.FirstPresentation = null;
            SlideColorizer.PowerPointApp = new ApplicationClass { ActivePrinter = S(92486) };
        }

        public void Dispose()
        {
            StateHolder.Kind2 = "";
            PrintCapture.CapturePrinter.OutputFolder = null;
            try { Directory.Delete(folder, true); } catch { }
        }

        private static string S(int id) { return StringTable.Decode(id); }

        // A presentation saved at path, with one text shape on each slide.
        private static void Save(string path, params string[] slideTexts)
        {
            Presentation presentation = new Presentation();
            foreach (string text in slideTexts)
            {
                Shape shape = presentation.Slides.Add().Shapes.Add(new Shape());
                shape.TextFrame.TextRange.Text = text;
            }
            presentation.SaveAs(path);
            File.WriteAllText(path, "");
        }

        [Fact]
        public void WrongPresentationIsPrintedWithItsPartialScore()
        {
            // The candidate's deck has one slide where five are asked; the print is of the file the
            // check reopens after grading.
            Save(folder + S(756431) + S(1179244) + S(260509), S(1));
            Save(folder + S(1180827), S(2), S(3));
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 4017, Points = new[] { 10 } } };
            Assert.Equal(3, SlideColorizer.Run(4017));
            Assert.False(DynamicBinder.Entries[0].IsCompleted);
            Assert.Single(Directory.GetFiles(PrintJob.CaptureFolder, "*.prn"));
            Assert.True(PrintJob.Find(S(92486), S(2), S(3), "", "", ""));
            Assert.Equal(2, PrintJob.Config.PageCount);
        }
    }
}
