using System;
using System.Reflection;
using Word = Microsoft.Office.Interop.Word;

namespace Validation
{
    /// <summary>
    /// Holds the Word application and the documents the Word checks read, the two placeholder
    /// arguments that print calls pass by ref, and the dispatcher for Word entries (AppType 3).
    /// </summary>
    public static partial class MissingArgs
    {
        public static Word.Application WordApplication;
        // The document being graded; OpenDocument and the graders replace it through ref.
        public static Word.Document ActiveDocument;
        // The two documents CompareDocuments reads.
        public static Word.Document FirstDocument;
        public static Word.Document SecondDocument;
        // The merged result RunMailMerge opens beside the graded document.
        public static Word.Document ReferenceDocument;
        // The file the password checks open afresh when ChartType is 10000.
        public static string DocumentPath;
        // Placeholder arguments for the print calls that have no Office objects of their own.
        public static object First = Missing.Value;
        public static object Second = Missing.Value;
        public static OverrideState Overrides = new OverrideState();

        /// <summary>
        /// A locked session scores 0 in the graders that read it, whatever their checks found.
        /// </summary>
        public class OverrideState
        {
            public bool Locked;
        }

        /// <summary>
        /// Takes the running Word, or starts one, when no instance is held yet, and sets whether it
        /// shows.
        /// </summary>
        public static void Start(bool visible)
        {
            if (WordApplication == null)
            {
                try
                {
                    WordApplication = (Word.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Word.Application");
                }
                catch
                {
                    WordApplication = new Word.Application();
                }
            }
            WordApplication.Visible = visible;
        }

        /// <summary>
        /// Runs the Word check for entryId (base 1000, one id a check) against the Word
        /// instance already held, or else the running one, or a new one, and returns its result; an
        /// unknown id or a failed check gives 0.
        /// </summary>
        public static int Run(int entryId)
        {
            try
            {
                Attach();
                switch (checked(entryId - 1000))
                {
                    case 0:
                        return DocumentFormatChecker.ValidateDocument(entryId);
                    case 1:
                        return DocumentFormatChecker.ValidateWorkbook(entryId);
                    case 2:
                        return DocumentFormatChecker.ValidateFootnotes(entryId);
                    case 3:
                        return DocumentFormatChecker.ValidateEndnotes(entryId);
                    case 4:
                        return DocumentFormatChecker.ValidateRomanEndnote(entryId);
                    case 5:
                        return DocumentFormatChecker.ValidateCrossReferences(entryId);
                    case 6:
                        return DocumentFormatChecker.ValidateFootnoteAndRomanEndnote(entryId);
                    case 7:
                        return DocumentFormatChecker.ScoreWordDocument(entryId);
                    case 8:
                        return DocumentFormatChecker.ScoreVbaProject(entryId);
                    case 9:
                        return DocumentFormatChecker.ValidateFootnotePosition(entryId);
                    case 10:
                        return DocumentFormatChecker.CheckFormatting(entryId);
                    case 11:
                        return DocumentFormatChecker.CountFormattingErrors(entryId);
                    case 12:
                        return DocumentFormatChecker.CheckDocumentFormat(entryId);
                    case 13:
                        return DocumentFormatChecker.ValidatePageLayout(entryId);
                    case 14:
                        return DocumentFormatChecker.ValidateHeaderFooter(entryId);
                    case 15:
                        return DocumentFormatChecker.ValidateMergeFields(entryId);
                    case 16:
                        return DocumentFormatChecker.ValidateNumbering(entryId);
                    case 17:
                        return DocumentFormatChecker.ValidateTableStyleOffset54(entryId);
                    case 18:
                        return DocumentFormatChecker.ValidateTableStyleOffset2(entryId);
                    case 19:
                        return DocumentFormatChecker.ValidateWordDocumentXml(entryId);
                    case 20:
                        return DocumentFormatChecker.CheckTwoColumnSecondSection(entryId);
                    case 21:
                        return DocumentFormatChecker.CheckSectionBreakType(entryId);
                    case 22:
                        return DocumentFormatChecker.CheckSingleFieldCode(entryId);
                    case 23:
                        return DocumentFormatChecker.CheckFootnoteReference(entryId);
                    case 24:
                        return DocumentFormatChecker.ValidateEndnote(entryId);
                    case 25:
                        return DocumentFormatChecker.RecoverPasswordDocument(entryId);
                    case 26:
                        return DocumentFormatChecker.CheckWriteReservedDocument(entryId);
                    case 27:
                        return DocumentFormatChecker.CheckActiveDocument(entryId);
                    case 28:
                        return DocumentFormatChecker.VerifyRevisions(entryId);
                    case 29:
                        return DocumentFormatChecker.CompareDocuments(entryId);
                    case 30:
                        return DocumentFormatChecker.CheckDocumentWindow(entryId);
                    case 31:
                        return DocumentFormatChecker.CheckBibliographySources(entryId);
                    case 32:
                        return DocumentFormatChecker.CheckDocument(entryId);
                    case 33:
                        return DocumentFormatChecker.ValidateInstallation(entryId);
                    case 34:
                        return DocumentFormatChecker.RunMailMerge(entryId);
                }
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Uses the application already held, or else the running Word (starting one when none
        /// runs), and fills the documents that are still unset from its open documents: the active
        /// one for grading, the first two for comparing.
        /// </summary>
        internal static void Attach()
        {
            if (WordApplication == null)
            {
                Start(true);
            }
            if (WordApplication.Documents.Count > 0 && ActiveDocument == null)
            {
                ActiveDocument = WordApplication.ActiveDocument;
            }
            if (WordApplication.Documents.Count > 1)
            {
                if (FirstDocument == null)
                {
                    FirstDocument = WordApplication.Documents[1];
                }
                if (SecondDocument == null)
                {
                    SecondDocument = WordApplication.Documents[2];
                }
            }
        }
    }
}
