using System;
using System.IO;
using System.Runtime.InteropServices;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;

namespace Validation
{
    internal partial class DocumentValidator
    {
        /// <summary>The workbook RunChecks grades: the one already open, or the file it opened.</summary>
        private static Excel.Workbook ActiveWorkbook;

        /// <summary>One line of a text file a check reads: its whole text, and its tab-separated fields.</summary>
        public struct ParsedLine
        {
            public string Text;
            public string Key;
            public string Kind;
            public string Note;
        }

        /// <summary>
        /// Reads the text file at path into lines, one a line from index 1 (index 0 stays unused);
        /// Key, Kind and Note are the line's first three tab-separated fields, null when it has fewer.
        /// </summary>
        private static void ReadLines(string path, ref ParsedLine[] lines)
        {
            string[] text = File.ReadAllLines(path);
            lines = new ParsedLine[text.Length + 1];
            for (int i = 0; i < text.Length; i++)
            {
                string[] fields = text[i].Split('\t');
                lines[i + 1].Text = text[i];
                lines[i + 1].Key = fields[0];
                lines[i + 1].Kind = fields.Length > 1 ? fields[1] : null;
                lines[i + 1].Note = fields.Length > 2 ? fields[2] : null;
            }
        }

        /// <summary>True when RunChecks reads the files of the Alternate and Extended states.</summary>
        private static bool UsesAlternateFiles()
        {
            return StateHolder.State == Difficulty.PrinterStates.Alternate || StateHolder.State == Difficulty.PrinterStates.Extended;
        }

        /// <summary>
        /// True when the task's document is already open in Word: it becomes MissingArgs.ActiveDocument.
        /// Word (the one held, else a new one) is in MissingArgs.WordApplication either way, so that
        /// RunChecks can open the document from disk when it is not open.
        /// </summary>
        private static bool IsWordOpen()
        {
            MissingArgs.Start(true);
            string path = StateHolder.DatabasePath + StringTable.Decode(UsesAlternateFiles() ? 258154 : 258207);
            foreach (Word.Document document in MissingArgs.WordApplication.Documents)
            {
                if (string.Equals(document.FullName, path, StringComparison.OrdinalIgnoreCase))
                {
                    MissingArgs.ActiveDocument = document;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the task's workbook is already open in the Excel held, or else the one running:
        /// it becomes ActiveWorkbook and its Excel ExcelHost.Application2.
        /// </summary>
        private static bool IsWorkbookOpen()
        {
            Excel.Workbooks books = ExcelHost.Application2 == null ? null : ExcelHost.Application2.Workbooks;
            if (books == null)
            {
                WorkbookValidator.GetOpenWorkbooks(ref books);
            }
            if (books == null)
            {
                return false;
            }
            string path = StateHolder.DatabasePath + StringTable.Decode(UsesAlternateFiles() ? 259153 : 259206);
            foreach (Excel.Workbook book in books)
            {
                if (string.Equals(book.FullName, path, StringComparison.OrdinalIgnoreCase))
                {
                    ActiveWorkbook = book;
                    ExcelHost.Application2 = book.Application;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the task's presentation is already open in the PowerPoint held, or else the one
        /// running: it becomes SlideColorizer.Presentation and its PowerPoint SlideColorizer.PowerPointApp.
        /// </summary>
        private static bool IsPresentationOpen()
        {
            PowerPoint.Application application = SlideColorizer.PowerPointApp;
            if (application == null)
            {
                try
                {
                    application = (PowerPoint.Application)Marshal.GetActiveObject(StringTable.Decode(276180));
                }
                catch
                {
                    return false;
                }
            }
            string path = StateHolder.DatabasePath + StringTable.Decode(UsesAlternateFiles() ? 259614 : 259667);
            foreach (PowerPoint.Presentation presentation in application.Presentations)
            {
                if (string.Equals(presentation.FullName, path, StringComparison.OrdinalIgnoreCase))
                {
                    SlideColorizer.Presentation = presentation;
                    SlideColorizer.PowerPointApp = application;
                    return true;
                }
            }
            return false;
        }
    }
}
