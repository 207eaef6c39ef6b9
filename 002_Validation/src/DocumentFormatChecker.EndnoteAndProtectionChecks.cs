/*
 * Runs checks against a Word document through the shared MissingArgs state (WordApplication,
 * ActiveDocument, DocumentPath), with StateHolder settings choosing which branch runs. Each method
 * adds to a local score as checks pass, then hands questionId, that score and an answer string to
 * ResultReporter.Report, returning 1 only when Report returns true and 0 otherwise. When
 * StateHolder.ChartType is 10000 a method opens the document itself; otherwise it inspects the
 * document already open in Word. The password and write-reservation checks may save, close and
 * reopen the active document, so MissingArgs.ActiveDocument points to a new document object
 * afterwards and the Word window has been hidden.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Word;

namespace Validation{
    public partial class DocumentFormatChecker
    {
        /// <summary>
        /// Returns 1 only when the single endnote in the current document passes the text and
        /// position checks and Report accepts the result; every other case returns 0.
        /// </summary>
        public static int ValidateEndnote(int questionId)
        {
            int score = 0;

            //Check for opened document
            if (MissingArgs.WordApplication.Documents.Count > 0)
            {
                //Check for document in Word
                if (MissingArgs.ActiveDocument != null)
                {
                    // check if the doc contains endnote
                    if (MissingArgs.ActiveDocument.Endnotes.Count == 1)
                    {
                        // score is the progress handed to Report, counting how many checks
                        // passed before the answer is reported; it is built step by step, so
                        // moving an increment changes every score reported after it.
                        score++;


                        // The endnote text is lower-cased and trimmed before comparison, so the
                        // variants only differ by wording; for the last three the en dash is
                        // removed first and any double space it leaves is collapsed to one.
                        if (MissingArgs.ActiveDocument.Endnotes[
                                    1].Range.Text.Trim().ToLower() == "endnote 1 –" ||
                                MissingArgs.ActiveDocument.Endnotes[
                                    1].Range.Text.Trim().ToLower() == "endnote 1" ||
                                MissingArgs.ActiveDocument.Endnotes[
                                    1].Range.Text.Trim().ToLower().Replace("–", "").Replace("  ", " ") == "endnote 1 final" ||
                                MissingArgs.ActiveDocument.Endnotes[
                                    1].Range.Text.Trim().ToLower().Replace("–", "").Replace("  ", " ") == "endnote 1 new" ||
                                MissingArgs.ActiveDocument.Endnotes[
                                    1].Range.Text.Trim().ToLower().Replace("–", "").Replace("  ", " ") == "existing copy")
                        {
                            // Word collections are 1-based, so Endnotes[1] is the only endnote,
                            // which the count check has already confirmed.
                            score++;

                            // StateHolder.CheckParagraphCode picks one of two position checks: a
                            // code string in the paragraph holding the reference mark, or the
                            // ranges just before the mark.
                            if (StateHolder.CheckParagraphCode == true)
                            {
                                // Reference is the endnote's mark in the main text, and
                                // Paragraphs[1] is the first paragraph of that mark's range, so
                                // only the paragraph around the mark is searched.
                                string paragraphText = MissingArgs.ActiveDocument
                                    .Endnotes[1].Reference.Paragraphs[1].Range.Text;
                                if (paragraphText.Contains("/ IL18") || paragraphText.Contains("IL/glo 0414/pcs"))
                                {
                                    // Adding 3 makes this branch reach the same total as the other
                                    // branch: 1 + 1 + 3 = 5 here, against 1 + 1 + 1 + 1 + 1 = 5
                                    // after three preceding-range matches. The answer sent is the
                                    // fixed text "arial".
                                    score += 3;
                                    //check font
                                    if (ResultReporter.Report(
                                            questionId, score, "Arial".ToLower()))
                                    {
                                        return 1;
                                    }
                                }
                            }
                            else if (MissingArgs.ActiveDocument.Endnotes[1]
                                         .Reference.Previous().Text == "EVER" ||
                                     MissingArgs.ActiveDocument.Endnotes[1]
                                         .Reference.Previous().Text == "ANYTHING" ||
                                     MissingArgs.ActiveDocument.Endnotes[1]
                                         .Reference.Previous().Text == "EXISTS")
                            {
                                // Each Previous() call steps one range further back from the
                                // reference mark, and every comparison rebuilds the chain from the
                                // mark, so the second and third tests look two and three ranges
                                // back.
                                score++;
                                if (MissingArgs.ActiveDocument.Endnotes[1]
                                        .Reference.Previous().Previous().Text == "reference" ||
                                    MissingArgs.ActiveDocument.Endnotes[1]
                                        .Reference.Previous().Previous().Text == "TO" ||
                                    MissingArgs.ActiveDocument.Endnotes[1]
                                        .Reference.Previous().Previous().Text == "ANY")
                                {
                                    score++;
                                    if (MissingArgs.ActiveDocument.Endnotes[1]
                                            .Reference.Previous().Previous().Previous().Text == "other" ||
                                        MissingArgs.ActiveDocument.Endnotes[1]
                                            .Reference.Previous().Previous().Previous().Text == "Arial" ||
                                        MissingArgs.ActiveDocument.Endnotes[1]
                                            .Reference.Previous().Previous().Previous().Text == "EXECUTED")
                                    {
                                        score++;
                                        // Score is 5 at this point, and Report receives the
                                        // trimmed text found three ranges back, which is whichever
                                        // of the three accepted words matched.
                                        if (ResultReporter
                                                .Report(
                                                    questionId, score,
                                                    MissingArgs.ActiveDocument
                                                        .Endnotes[1]
                                                        .Reference.Previous().Previous().Previous().Text.ToString().Trim()))
                                        {
                                            return 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached when no document is open, there are zero or several endnotes, the text or
            // position checks fail, or Report returns false.
            return 0;
        }

        /// <summary>
        /// Checks that a document has a password to open and is not write-reserved. It either opens
        /// MissingArgs.DocumentPath with the password itself, or saves, closes and reopens the
        /// document already open.
        /// </summary>
        public static int RecoverPasswordDocument(int questionId)
        {
            // Used only in the second branch, to keep the path of the document before it is
            // closed.
            string documentPath = "";
            int score = 0;

            // With chart type 10000 the document at MissingArgs.DocumentPath is opened afresh with
            // the password, rather than using an already open one.
            if (StateHolder.ChartType == 10000)
            {
                // Opened-here path: a document that has an open password and is not write-reserved
                // reaches score 2 before Report is called with "Open".
                score++;
                // Any exception from Open or from the property reads is swallowed, and the method
                // returns 0.
                try
                {
                    //Open the blank
                    MissingArgs.ActiveDocument =
                        MissingArgs.WordApplication.Documents
                            .Open(
                                MissingArgs.DocumentPath,
                                PasswordDocument: "notandy");
                    //Check if password protected
                    if (MissingArgs.ActiveDocument.HasPassword)
                    {
                        // The switch only handles false, so a write-reserved document leaves the
                        // score unchanged.
                        switch (MissingArgs.ActiveDocument.WriteReserved)
                        {
                            //check if not write reserved
                            case false:
                                score++;
                                break;
                        }
                    }

                    //Check for expected answer
                    if (ResultReporter.Report(
                            questionId, score, "Open"))
                    {
                        return 1;
                    }
                }
                catch (Exception ex)
                {
                }
            }
            //Check for opened document
            else if (MissingArgs.WordApplication.Documents.Count > 0 &&
                     MissingArgs.ActiveDocument != null)
            {
                // Already-open path: not write-reserved gives 1 and having an open password gives
                // 2; any other case breaks out and returns 0.
                switch (MissingArgs.ActiveDocument.WriteReserved)
                {
                    //check if not write reserved
                    case false:

                        score++;

                        if (MissingArgs.ActiveDocument.HasPassword)
                        {
                            score++;
                            //password protected
                            documentPath =
                                MissingArgs.ActiveDocument.FullName;
                            // FullName is read before Close because the closed Document object can
                            // no longer be used. The window is hidden before the save and close.
                            MissingArgs.WordApplication.Visible = false;
                            MissingArgs.ActiveDocument.Save();
                            MissingArgs.ActiveDocument.Close(
                                SaveChanges: true);
                            // Clearing the shared reference means a failed reopen leaves
                            // MissingArgs.ActiveDocument null, not pointing to a closed document.
                            MissingArgs.ActiveDocument = null;
                            //reopen document
                            try
                            {
                                MissingArgs.ActiveDocument =
                                    MissingArgs.WordApplication.Documents
                                        .Open(
                                            documentPath, PasswordDocument: "notandy");
                                // The answer passed is Application.Visible as text, "True" or
                                // "False".
                                if (ResultReporter.Report(
                                        questionId, score,
                                        MissingArgs.WordApplication.Visible.ToString().Trim()))
                                {
                                    return 1;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed reopen returns 0 with MissingArgs.ActiveDocument still
                                // null.
                                return 0;
                            }
                        }

                        break;
                }
            }

            return 0;
        }

        /// <summary>
        /// Mirrors RecoverPasswordDocument but expects the opposite state: write-reserved with no
        /// password to open. The already-open branch also accepts a document that is not
        /// write-reserved but is protected for reading only, and removes that protection.
        /// </summary>
        public static int CheckWriteReservedDocument(int questionId)
        {
            string documentPath = "";
            int score = 0;

            if (StateHolder.ChartType == 10000)
            {
                score++;
                try
                {
                    //Open the blank
                    MissingArgs.ActiveDocument =
                        MissingArgs.WordApplication.Documents
                            .Open(
                                MissingArgs.DocumentPath,
                                WritePasswordDocument: "notandy");
                    //Check if write reserved
                    switch (MissingArgs.ActiveDocument.WriteReserved)
                    {
                        //check if read-only open
                        case true:

                            // Score reaches 2 only if the document opened with the write password
                            // is write-reserved and has no open password; otherwise Report gets 1.
                            if (MissingArgs.ActiveDocument.HasPassword != true)
                            {
                                score++;
                            }

                            break;
                    }

                    //Check for expected answer
                    if (ResultReporter.Report(
                            questionId, score, "Open"))
                    {
                        return 1;
                    }
                }
                catch (Exception ex)
                {
                }
            }
            //Check for opened document
            else if (MissingArgs.WordApplication.Documents.Count > 0 &&
                     MissingArgs.ActiveDocument != null)
            {
                switch (MissingArgs.ActiveDocument.WriteReserved)
                {
                    //check if read-only open
                    case true:

                        // Write-reserved and no open password gives score 2. The document is then
                        // saved, closed and reopened with the write password, in the same order
                        // and with the same null-reset as in RecoverPasswordDocument.
                        score++;

                        if (MissingArgs.ActiveDocument.HasPassword != true)
                        {
                            score++;
                            //not password protected
                            documentPath =
                                MissingArgs.ActiveDocument.FullName;
                            MissingArgs.WordApplication.Visible = false;
                            MissingArgs.ActiveDocument.Save();
                            MissingArgs.ActiveDocument.Close(
                                SaveChanges: true);
                            MissingArgs.ActiveDocument = null;
                            //reopen document
                            try
                            {
                                // Passes the write password so the document reopens
                                // write-reserved, and the answer passed to Report is again
                                // Application.Visible as text.
                                MissingArgs.ActiveDocument =
                                    MissingArgs.WordApplication.Documents
                                        .Open(
                                            documentPath, PasswordDocument: "",
                                            WritePasswordDocument: "notandy");
                                if (ResultReporter.Report(
                                        questionId, score,
                                        MissingArgs.WordApplication.Visible.ToString().Trim()))
                                {
                                    return 1;
                                }
                            }
                            catch (Exception ex)
                            {
                                return 0;
                            }
                        }

                        break;

                    //Check if document is protected for reading only
                    case false:

                        // Both cases reach score 2 before Report: write-reserved gives 1 + 1
                        // above, and read-only protection gives 1 here plus 1 after Unprotect.
                        if (MissingArgs.ActiveDocument.ProtectionType ==
                            WdProtectionType.wdAllowOnlyReading)
                        {
                            score++;
                            // Unprotect is not inside a try block, so an exception from it, such
                            // as one caused by a wrong password, propagates to the caller instead
                            // of returning 0.
                            MissingArgs.ActiveDocument.Unprotect("notandy");
                            score++;
                            if (ResultReporter.Report(
                                    questionId, score, "Open"))
                            {
                                return 1;
                            }
                        }

                        break;
                }
            }

            return 0;
        }


        /// <summary>
        /// Checks that the expected copy is open and is neither write-reserved nor protected by an
        /// open password. The expected file path is chosen from StateHolder.AccessVersion.
        /// </summary>
        public static int CheckActiveDocument(int questionId)
        {
            string documentPath = "";
            int score = 0;

            // The two named access versions map to their own file, and any other value, including
            // null, falls back to other_copy_3.docx.
            if (StateHolder.AccessVersion == "eusolives")
            {
                documentPath =
                    StateHolder.BasePath2 + "other_copy_1.docx";
            }
            else if (StateHolder.AccessVersion == "Ruth")
            {
                documentPath =
                    StateHolder.BasePath2 + "other_copy_2.docx";
            }
            else
            {
                documentPath =
                    StateHolder.BasePath2 + "other_copy_3.docx";
            }

            // The suffix is added after the extension, so with none of the named versions the path
            // becomes BasePath2 + "other_copy_3.docx_compare".
            if (UseAlternateWorkbookA == true || HideComments == true ||
                IncludeNotes == true || CompactOutput == true)
            {
                documentPath += "_compare";
            }

            // Opened-here path: Open succeeding gives 2, not write-reserved gives 3 and no open
            // password gives 4 before Report is called.
            if (StateHolder.ChartType == 10000)
            {
                score++;
                try
                {
                    //Open the document
                    MissingArgs.ActiveDocument =
                        MissingArgs.WordApplication.Documents
                            .Open(
                                documentPath);
                    score++;
                    //Check if write reserved
                    if (MissingArgs.WordApplication.ActiveDocument
                            .WriteReserved != true)
                    {
                        score++;
                        if (MissingArgs.WordApplication.ActiveDocument
                                .HasPassword != true)
                        {
                            score++; //Check for expected answer

                            if (ResultReporter.Report(
                                    questionId, score,
                                    MissingArgs.WordApplication.Visible.ToString().Trim()))
                            {
                                return 1;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
            //Check for opened document
            else if (MissingArgs.WordApplication.Documents.Count == 1)
            {
                score++;
                // The path comparison ignores case, so a path that differs only in letter case
                // still matches and reaches score 2.
                if (documentPath.ToLower() == MissingArgs.WordApplication
                        .ActiveDocument.FullName.ToLower())
                {
                    score++;
                    //Check if write reserved
                    if (MissingArgs.WordApplication.ActiveDocument
                            .WriteReserved != true)
                    {
                        score++;
                        if (MissingArgs.WordApplication.ActiveDocument
                                .HasPassword != true)
                        {
                            score++; //Check for expected answer

                            // Score is 4 here, as in the opened-here path, and the answer is
                            // Application.Visible as text.
                            if (ResultReporter.Report(
                                    questionId, score,
                                    MissingArgs.WordApplication.Visible.ToString().Trim()))
                            {
                                return 1;
                            }
                        }
                    }
                }
            }

            // Reached when a check fails, Report returns false, or Open throws in the first
            // branch.
            return 0;
        }
    }
}
