/*
 * Scores one exercise by inspecting the document open in the shared Word application: it checks
 * the styles of chosen paragraphs, requires exactly two subdocuments, looks for a folder and files
 * under StateHolder.DatabasePath, and matches each subdocument's name and opening text in either
 * order. Four flags choose between a wider set of accepted alternatives and a narrower one, and
 * StateHolder.AccessVersion chooses which paragraph indices are read. Any exception inside the
 * checks leaves the score at zero rather than failing the call. When a document is open, it is
 * closed and Word is quit before ResultReporter.Report records the outcome, so this method ends
 * the Word session it inspects.
 */
namespace Validation
{
    using System;
    using System.IO;
    using System.Reflection;
    using Microsoft.Office.Interop.Word;

public partial class DocumentFormatChecker
{
    /// <summary>
    /// Returns 1 only when a document was open and ResultReporter.Report returned true. The score
    /// itself is 0 or 1, because the if and else-if paths are exclusive and each increments it at
    /// most once, and it reaches the caller only through Report.
    /// </summary>
    public static int CheckDocument(int questionNumber)
    {
        int score = 0;
        // With no document open, or no active document, nothing is checked, Word is left running,
        // Report is never called and the method returns 0.
        if (MissingArgs.WordApplication.Documents.Count > 0)
        {
            if (MissingArgs.ActiveDocument != null)
            {
                Style style;
                object paragraphStyle = null;
                // The catch-all around both branches turns any COM error, such as a failed
                // subdocument or paragraph lookup, into a score of zero while still reaching the
                // close-and-report steps below.
                try
                {
                // If any of these four flags is set, the wide branch runs: every style test
                // accepts three names, every file group three candidate paths, and every name or
                // text test three alternatives. Otherwise the narrow branch below accepts two of
                // each.
                if (((UseAlternateWorkbookA || HideComments) || IncludeNotes) || CompactOutput)
                {
                    try
                    {
                        paragraphStyle = MissingArgs.ActiveDocument.Paragraphs[1].Range.Style;
                    }
                    catch
                    {
                    }
                    // If reading paragraph 1 threw, paragraphStyle is still null and the cast yields null,
                    // so the NameLocal read below throws and the outer catch leaves the score at zero.
                    style = (Style) paragraphStyle;
                    // Paragraph 1 must carry one of three accepted style names before anything
                    // else is read. Word's paragraph collection is 1-based, so index 1 is the
                    // first paragraph.
                    if ((style.NameLocal == StringTable.Decode(1416857)) || ((style.NameLocal == StringTable.Decode(728077)) || (style.NameLocal == StringTable.Decode(728096))))
                    {
                        // AccessVersion chooses where the next checked paragraph sits: 9 for the
                        // first compared value, 3 for the second and 4 for anything else. The same
                        // choice later picks 15, 9 or 13, so a version matching the second value
                        // reads paragraphs 1, 3 and 9.
                        if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        {
                            paragraphStyle = MissingArgs.ActiveDocument.Paragraphs[9].Range.Style;
                            style = (Style) paragraphStyle;
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            paragraphStyle = MissingArgs.ActiveDocument.Paragraphs[3].Range.Style;
                            style = (Style) paragraphStyle;
                        }
                        else
                        {
                            // Any AccessVersion matching neither value lands here, including null,
                            // because string equality with null is simply false.
                            paragraphStyle = MissingArgs.ActiveDocument.Paragraphs[4].Range.Style;
                            style = (Style) paragraphStyle;
                        }
                        // The second and third style tests use the same three names, so both
                        // chosen paragraphs must carry one of them. NameLocal is the style's
                        // localized name, so these comparisons depend on the language Word runs
                        // in.
                        if ((style.NameLocal == StringTable.Decode(679006)) || ((style.NameLocal == StringTable.Decode(679033)) || (style.NameLocal == StringTable.Decode(679052))))
                        {
                            if (StateHolder.AccessVersion == StringTable.Decode(36425))
                            {
                                // Reading paragraph 15 needs at least 15 paragraphs; a shorter
                                // document throws here and the catch-all leaves the score at zero.
                                paragraphStyle = MissingArgs.ActiveDocument.Paragraphs[15].Range.Style;
                                style = (Style) paragraphStyle;
                            }
                            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                            {
                                paragraphStyle = MissingArgs.ActiveDocument.Paragraphs[9].Range.Style;
                                style = (Style) paragraphStyle;
                            }
                            else
                            {
                                paragraphStyle = MissingArgs.ActiveDocument.Paragraphs[13].Range.Style;
                                style = (Style) paragraphStyle;
                            }
                            if ((style.NameLocal == StringTable.Decode(679006)) || ((style.NameLocal == StringTable.Decode(679033)) || (style.NameLocal == StringTable.Decode(679052))))
                            {
                                // Exactly two subdocuments are required, which keeps the fixed
                                // Subdocuments[1] and Subdocuments[2] lookups below in range.
                                if (MissingArgs.ActiveDocument.Subdocuments.Count == 2)
                                {
                                    // Paths are built by plain string concatenation onto
                                    // DatabasePath, so any separator must already be part of
                                    // DatabasePath or of the suffix.
                                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(450329)))
                                    {
                                        // Each of the three File.Exists groups needs at least one
                                        // of its three candidates present. The groups are nested,
                                        // so a failing group skips every later check and the score
                                        // stays zero.
                                        if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1463270)) || (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1463325)) || File.Exists(StateHolder.DatabasePath + StringTable.Decode(1463376))))
                                        {
                                            if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1463447)) || (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1463516)) || File.Exists(StateHolder.DatabasePath + StringTable.Decode(1463577))))
                                            {
                                                if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1463650)) || (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1463707)) || File.Exists(StateHolder.DatabasePath + StringTable.Decode(1463766))))
                                                {
                                                    // Names are lower-cased before matching, and the two
                                                    // subdocuments may come in either order. This branch
                                                    // handles the first subdocument matching the first
                                                    // name set, and the else-if below handles the
                                                    // reverse. If the first name matches here but the
                                                    // second does not, the reverse branch is not tried.
                                                    if (MissingArgs.ActiveDocument.Subdocuments[1].Name.ToLower().Contains(StringTable.Decode(1463855)) || (MissingArgs.ActiveDocument.Subdocuments[1].Name.ToLower().Contains(StringTable.Decode(1463898)) || MissingArgs.ActiveDocument.Subdocuments[1].Name.ToLower().Contains(StringTable.Decode(1463933))))
                                                    {
                                                        // The name, the 16-character prefix of the first
                                                        // subdocument's text and the 10-character prefix of
                                                        // the second must all match for the point; any one
                                                        // failing leaves score at 0.
                                                        if ((MissingArgs.ActiveDocument.Subdocuments[2].Name.ToLower().Contains(StringTable.Decode(1463996).ToLower()) || (MissingArgs.ActiveDocument.Subdocuments[2].Name.ToLower().Contains(StringTable.Decode(1464027)) || MissingArgs.ActiveDocument.Subdocuments[2].Name.ToLower().Contains(StringTable.Decode(1464060)))) && ((MaintenanceRunner.Left(MissingArgs.ActiveDocument.Subdocuments[1].Range.Text, 0x10) == StringTable.Decode(1094047)) || (MissingArgs.ActiveDocument.Subdocuments[1].Range.Text.StartsWith(StringTable.Decode(1464107)) || MissingArgs.ActiveDocument.Subdocuments[1].Range.Text.StartsWith(StringTable.Decode(1464120)))) && ((MaintenanceRunner.Left(MissingArgs.ActiveDocument.Subdocuments[2].Range.Text, 10) == StringTable.Decode(1464133)) || (MissingArgs.ActiveDocument.Subdocuments[2].Range.Text.StartsWith(StringTable.Decode(318375)) || MissingArgs.ActiveDocument.Subdocuments[2].Range.Text.StartsWith(StringTable.Decode(1464154)))))
                                                        {
                                                            score++;
                                                        }
                                                    }
                                                    else if ((MissingArgs.ActiveDocument.Subdocuments[1].Name.ToLower().Contains(StringTable.Decode(1463996).ToLower()) || (MissingArgs.ActiveDocument.Subdocuments[1].Name.ToLower().Contains(StringTable.Decode(1464027)) || MissingArgs.ActiveDocument.Subdocuments[1].Name.ToLower().Contains(StringTable.Decode(1464060)))))
                                                    {
                                                        // In the reverse order, the name sets swap and so do
                                                        // the text tests. The 16-character prefix (0x10) is
                                                        // always checked on the subdocument whose name
                                                        // matched the first set, and the 10-character prefix
                                                        // on the other.
                                                        if (MissingArgs.ActiveDocument.Subdocuments[2].Name.ToLower().Contains(StringTable.Decode(1463855)) || (MissingArgs.ActiveDocument.Subdocuments[2].Name.ToLower().Contains(StringTable.Decode(1463898)) || MissingArgs.ActiveDocument.Subdocuments[2].Name.ToLower().Contains(StringTable.Decode(1463933))))
                                                        {
                                                            if ((MaintenanceRunner.Left(MissingArgs.ActiveDocument.Subdocuments[2].Range.Text, 0x10) == StringTable.Decode(1094047)) || (MissingArgs.ActiveDocument.Subdocuments[2].Range.Text.StartsWith(StringTable.Decode(1464107)) || MissingArgs.ActiveDocument.Subdocuments[2].Range.Text.StartsWith(StringTable.Decode(1464120))))
                                                            {
                                                                // This nested form needs the same three conditions
                                                                // as the single && chain in the forward branch:
                                                                // second name, then the prefix of each subdocument.
                                                                if ((MaintenanceRunner.Left(MissingArgs.ActiveDocument.Subdocuments[1].Range.Text, 10) == StringTable.Decode(1464133)) || (MissingArgs.ActiveDocument.Subdocuments[1].Range.Text.StartsWith(StringTable.Decode(318375)) || MissingArgs.ActiveDocument.Subdocuments[1].Range.Text.StartsWith(StringTable.Decode(1464154))))
                                                                {
                                                                    score++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Unlike the wide branch, this read has no try/catch of its own, so a document
                    // with too few paragraphs throws here to the outer catch.
                    paragraphStyle = MissingArgs.ActiveDocument.Paragraphs[1].Range.Style;
                    style = (Style) paragraphStyle;
                    // Same chain as the wide branch with narrower alternatives: paragraph 1 must
                    // carry one of two style names.
                    if ((style.NameLocal == StringTable.Decode(1416857)) || (style.NameLocal == StringTable.Decode(728077)))
                    {
                        // Here AccessVersion has only two cases. A match on the first value reads
                        // paragraphs 9 and 15, and anything else reads 4 and 13, so the 3-and-9
                        // layout of the wide branch is not accepted.
                        if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        {
                            paragraphStyle = MissingArgs.ActiveDocument.Paragraphs[9].Range.Style;
                            style = (Style) paragraphStyle;
                        }
                        else
                        {
                            paragraphStyle = MissingArgs.ActiveDocument.Paragraphs[4].Range.Style;
                            style = (Style) paragraphStyle;
                        }
                        if ((style.NameLocal == StringTable.Decode(679006)) || (style.NameLocal == StringTable.Decode(679033)))
                        {
                            if (StateHolder.AccessVersion == StringTable.Decode(36425))
                            {
                                paragraphStyle = MissingArgs.ActiveDocument.Paragraphs[15].Range.Style;
                                style = (Style) paragraphStyle;
                            }
                            else
                            {
                                paragraphStyle = MissingArgs.ActiveDocument.Paragraphs[13].Range.Style;
                                style = (Style) paragraphStyle;
                            }
                            if ((style.NameLocal == StringTable.Decode(679006)) || (style.NameLocal == StringTable.Decode(679033)))
                            {
                                // From here the narrow branch repeats the wide one step for step:
                                // two subdocuments, the folder, three file groups with two
                                // candidates each, then names and text prefixes in either order.
                                if (MissingArgs.ActiveDocument.Subdocuments.Count == 2)
                                {
                                    if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(450329)))
                                    {
                                        if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1464173)) || File.Exists(StateHolder.DatabasePath + StringTable.Decode(1464226)))
                                        {
                                            if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1464275)) || File.Exists(StateHolder.DatabasePath + StringTable.Decode(1464342)))
                                            {
                                                if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1464401)) || File.Exists(StateHolder.DatabasePath + StringTable.Decode(1464456)))
                                                {
                                                    if (MissingArgs.ActiveDocument.Subdocuments[1].Name.ToLower().Contains(StringTable.Decode(1464513)) || MissingArgs.ActiveDocument.Subdocuments[1].Name.ToLower().Contains(StringTable.Decode(1464554)))
                                                    {
                                                        // The second subdocument's name and both text
                                                        // prefixes are joined by &&, so all three must hold.
                                                        // Each prefix test accepts the Left comparison or a
                                                        // single StartsWith alternative.
                                                        if ((MissingArgs.ActiveDocument.Subdocuments[2].Name.ToLower().Contains(StringTable.Decode(1464587).ToLower()) || MissingArgs.ActiveDocument.Subdocuments[2].Name.ToLower().Contains(StringTable.Decode(1464616))) && ((MaintenanceRunner.Left(MissingArgs.ActiveDocument.Subdocuments[1].Range.Text, 0x10) == StringTable.Decode(1094047)) || MissingArgs.ActiveDocument.Subdocuments[1].Range.Text.StartsWith(StringTable.Decode(1464107))) && ((MaintenanceRunner.Left(MissingArgs.ActiveDocument.Subdocuments[2].Range.Text, 10) == StringTable.Decode(1464133)) || MissingArgs.ActiveDocument.Subdocuments[2].Range.Text.StartsWith(StringTable.Decode(318375))))
                                                        {
                                                            score++;
                                                        }
                                                    }
                                                    else if (MissingArgs.ActiveDocument.Subdocuments[1].Name.ToLower().Contains(StringTable.Decode(1464587).ToLower()) || MissingArgs.ActiveDocument.Subdocuments[1].Name.ToLower().Contains(StringTable.Decode(1464616)))
                                                    {
                                                        // Reverse order for the narrow branch. The second
                                                        // subdocument must match the first name set, and it
                                                        // then carries the 16-character prefix test.
                                                        if (MissingArgs.ActiveDocument.Subdocuments[2].Name.ToLower().Contains(StringTable.Decode(1464513)) || MissingArgs.ActiveDocument.Subdocuments[2].Name.ToLower().Contains(StringTable.Decode(1464554)))
                                                        {
                                                            if ((MaintenanceRunner.Left(MissingArgs.ActiveDocument.Subdocuments[2].Range.Text, 0x10) == StringTable.Decode(1094047)) || MissingArgs.ActiveDocument.Subdocuments[2].Range.Text.StartsWith(StringTable.Decode(1464107)))
                                                            {
                                                                if ((MaintenanceRunner.Left(MissingArgs.ActiveDocument.Subdocuments[1].Range.Text, 10) == StringTable.Decode(1464133)) || MissingArgs.ActiveDocument.Subdocuments[1].Range.Text.StartsWith(StringTable.Decode(318375)))
                                                                {
                                                                    score++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                }
                catch
                {
                }
                // Close and Quit sit outside the try, so they run whether the checks passed or
                // threw. An exception from either one propagates to the caller, and Report is
                // never called.
                Document document = MissingArgs.ActiveDocument;
                // Passing Missing.Value for each optional COM argument lets Word apply its own
                // defaults for SaveChanges, OriginalFormat and RouteDocument.
                object saveChanges = Missing.Value;
                object originalFormat = Missing.Value;
                object routeDocument = Missing.Value;
                ((_Document) document).Close(ref saveChanges, ref originalFormat, ref routeDocument);
                // MemoryCleaner.Refresh is called once after Close and once after Quit, so each
                // teardown step is followed by it before the next begins.
                MemoryCleaner.Refresh();
                // Word is quit only after its document is closed. Quit takes ref arguments as
                // well, so the same three locals are set back to Missing.Value before reuse.
                Microsoft.Office.Interop.Word.Application application = MissingArgs.WordApplication;
                routeDocument = Missing.Value;
                originalFormat = Missing.Value;
                saveChanges = Missing.Value;
                ((_Application) application).Quit(ref routeDocument, ref originalFormat, ref saveChanges);
                MemoryCleaner.Refresh();
                // The third argument is the score plus 3 as text, so a passing document reports
                // "4" and a failing one "3". The method returns whether Report succeeded, not the
                // score, so a zero score still returns 1 if Report returns true.
                if (ResultReporter.Report(questionNumber, score, (score + 3).ToString().Trim()))
                {
                    return 1;
                }
            }
        }
        // Reached when no document was open, when the active document was null, or when Report
        // returned false.
        return 0;
    }
}
}
