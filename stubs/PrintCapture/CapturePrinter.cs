// Stand-in for the print-capture printer: the virtual printer driver installed beside the program, which
// writes each job an application prints as a file (*.prn) in its output folder: the name of the printer
// printed to on the first line, then the printed text, pages split by form feeds. The output folder is
// the driver's own configuration, which its installer sets; with none set no driver is installed and
// printing fails.
using System;
using System.IO;

namespace PrintCapture
{
    public static class CapturePrinter
    {
        /// <summary>The folder the driver writes its jobs to.</summary>
        public static string OutputFolder;

        /// <summary>Writes one job printed to printerName.</summary>
        public static void Print(string printerName, string text)
        {
            if (string.IsNullOrEmpty(OutputFolder)) throw new IOException("No printer is installed.");
            Directory.CreateDirectory(OutputFolder);
            File.WriteAllText(Path.Combine(OutputFolder, Guid.NewGuid().ToString("N") + ".prn"), printerName + "\r\n" + text);
        }
    }
}
