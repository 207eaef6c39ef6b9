/*
 * Scores two open Word documents by checking whether a marker string appears in one document and
 * not in the other, with the marker set chosen by StateHolder.AccessVersion. Each version branch
 * awards up to three points in strict sequence. The first point is for the marker being present in
 * one document, the second for it being absent from the other, and the third for a companion
 * string being absent from the document that holds the marker. The tally goes to
 * ResultReporter.Report along with the trimmed document count, and that call's boolean decides the
 * returned 1 or 0. StateHolder.AccessVersion and the MissingArgs document references must be set
 * before the call.
 */
namespace Validation
{
    public partial class DocumentFormatChecker
    {
        /// <summary>
        /// Returns 1 only when Report returns true, and 0 otherwise. If no document is open or
        /// either document reference is null, Report is never called. taskNumber is only passed
        /// through to Report.
        /// </summary>
        public static int CompareDocuments(int taskNumber)
        {
            // Points awarded so far. Each branch adds at most three, so the reported value is 0,
            // 1, 2 or 3.
            int total = 0;

            // With no open documents, everything is skipped and the method returns 0 without
            // reporting.
            if (MissingArgs.WordApplication.Documents.Count > 0)
            {
                if (MissingArgs.FirstDocument != null && MissingArgs.SecondDocument != null)
                {
                    // AccessVersion is compared by string equality against four decoded keys. Any
                    // other value, including null, falls to the final else branch.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // Each check sits inside the previous one, so points count only after
                        // earlier checks pass. For example, if both documents contain the marker,
                        // total stops at 1. If neither document contains it, total stays at 0.
                        if (MissingArgs.FirstDocument.Range().Text.Contains(StringTable.Decode(1084782)))
                        {
                            total++;
                            if (!MissingArgs.SecondDocument.Range().Text.Contains(StringTable.Decode(1084782)))
                            {
                                total++;
                                // The companion string is tested in the same document that held
                                // the marker.
                                if (!MissingArgs.FirstDocument.Range().Text.Contains(StringTable.Decode(1451819)))
                                {
                                    total++;
                                }
                            }
                        }
                        else if (MissingArgs.SecondDocument.Range().Text.Contains(StringTable.Decode(1084782)))
                        {
                            // This mirrors the branch above with the documents swapped. It is
                            // reached only when the first document lacks the marker, so a marker
                            // found in both documents is scored by the first branch alone.
                            total++;
                            if (!MissingArgs.FirstDocument.Range().Text.Contains(StringTable.Decode(1084782)))
                            {
                                total++;
                                if (!MissingArgs.SecondDocument.Range().Text.Contains(StringTable.Decode(1451819)))
                                {
                                    total++;
                                }
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // Here the second document is tested first. Its text is kept in
                        // documentText, and the fallback reuses that variable.
                        string documentText = MissingArgs.SecondDocument.Range().Text;
                        if (documentText.Contains(StringTable.Decode(1451886)))
                        {
                            total++;
                            if (!MissingArgs.FirstDocument.Range().Text.Contains(StringTable.Decode(1451886)))
                            {
                                total++;
                                if (!MissingArgs.FirstDocument.Range().Text.Contains(StringTable.Decode(1451993)))
                                {
                                    total++;
                                }
                            }
                        }
                        else
                        {
                            // The fallback tests the first document for a different key than the
                            // one tested on the second document above. It then tests that same
                            // text for the companion string.
                            documentText = MissingArgs.FirstDocument.Range().Text;
                            if (documentText.Contains(StringTable.Decode(1084948)))
                            {
                                total++;
                                if (!documentText.Contains(StringTable.Decode(1451993))) {
                                    total++;
                                    // documentText is reassigned here, so the last check reads the
                                    // second document again rather than the first.
                                    documentText = MissingArgs.SecondDocument.Range().Text;
                                    if (!documentText.Contains(StringTable.Decode(1451886)))
                                    {
                                        total++;
                                    }
                                }
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(720324))
                    {
                        // This branch uses the same three-step scoring as the first version
                        // branch, with its own marker and companion keys.
                        if (MissingArgs.FirstDocument.Range().Text.Contains(StringTable.Decode(1404051)))
                        {
                            total++;
                            if (!MissingArgs.SecondDocument.Range().Text.Contains(StringTable.Decode(1404051)))
                            {
                                total++;
                                if (!MissingArgs.FirstDocument.Range().Text.Contains(StringTable.Decode(1452052)))
                                {
                                    total++;
                                }
                            }
                        }
                        else if (MissingArgs.SecondDocument.Range().Text.Contains(StringTable.Decode(1404051)))
                        {
                            total++;
                            if (!MissingArgs.FirstDocument.Range().Text.Contains(StringTable.Decode(1404051)))
                            {
                                total++;
                                if (!MissingArgs.SecondDocument.Range().Text.Contains(StringTable.Decode(1452052)))
                                {
                                    total++;
                                }
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(2012))
                    {
                        if (MissingArgs.FirstDocument.Range().Text.Contains(StringTable.Decode(1452107)))
                        {
                            total++;
                            if (!MissingArgs.SecondDocument.Range().Text.Contains(StringTable.Decode(1452107)))
                            {
                                total++;
                                // Only this companion check lowercases the document text. The
                                // match therefore ignores the document's capitalisation, provided
                                // the decoded string is itself lowercase. The marker checks stay
                                // case-sensitive.
                                if (!MissingArgs.FirstDocument.Range().Text.ToLower().Contains(StringTable.Decode(1416741)))
                                {
                                    total++;
                                }
                            }
                        }
                        else if (MissingArgs.SecondDocument.Range().Text.Contains(StringTable.Decode(1452107)))
                        {
                            total++;
                            if (!MissingArgs.FirstDocument.Range().Text.Contains(StringTable.Decode(1452107)))
                            {
                                total++;
                                if (!MissingArgs.SecondDocument.Range().Text.ToLower().Contains(StringTable.Decode(1416741)))
                                {
                                    total++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any AccessVersion not matched above is scored against this default key
                        // pair.
                        if (MissingArgs.FirstDocument.Range().Text.Contains(StringTable.Decode(1084875)))
                        {
                            total++;
                            if (!MissingArgs.SecondDocument.Range().Text.Contains(StringTable.Decode(1084875)))
                            {
                                total++;
                                if (!MissingArgs.FirstDocument.Range().Text.Contains(StringTable.Decode(1452142)))
                                {
                                    total++;
                                }
                            }
                        }
                        else if (MissingArgs.SecondDocument.Range().Text.Contains(StringTable.Decode(1084875)))
                        {
                            total++;
                            if (!MissingArgs.FirstDocument.Range().Text.Contains(StringTable.Decode(1084875)))
                            {
                                total++;
                                if (!MissingArgs.SecondDocument.Range().Text.Contains(StringTable.Decode(1452142)))
                                {
                                    total++;
                                }
                            }
                        }
                    }

                    // The open document count is sent as trimmed text with the tally. The return
                    // value depends on Report's boolean, not directly on total.
                    if (ResultReporter.Report(taskNumber, total, MissingArgs.WordApplication.Documents.Count.ToString().Trim()))
                        return 1;
                }
            }

            // This line is reached when either guard fails or when Report returns false.
            return 0;
        }
    }
}
