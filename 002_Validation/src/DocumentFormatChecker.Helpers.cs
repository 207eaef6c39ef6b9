using Word = Microsoft.Office.Interop.Word;

namespace Validation
{
    public partial class DocumentFormatChecker
    {
        // Any one of these selects the alternate file names and accepted wordings in the checks.
        public static bool UseAlternateWorkbookA;
        public static bool HideComments;
        public static bool IncludeNotes;
        public static bool CompactOutput;

        /// <summary>
        /// Opens the file at path in Word (started when none is held) into document and returns
        /// true; a file Word cannot open leaves document as it was and returns false.
        /// </summary>
        public static bool OpenDocument(ref Word.Document document, string path)
        {
            try
            {
                if (MissingArgs.WordApplication == null)
                {
                    MissingArgs.Start(false);
                }
                document = MissingArgs.WordApplication.Documents.Open(path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts the tracked changes and stops tracking, so the checks read the document as it
        /// finally stands. Returns false when there is no document or Word refuses.
        /// </summary>
        public static bool PrepareDocument(ref Word.Document document)
        {
            if (document == null)
            {
                return false;
            }
            try
            {
                ((Word._Document)document).TrackRevisions = false;
                ((Word._Document)document).Revisions.AcceptAll();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
