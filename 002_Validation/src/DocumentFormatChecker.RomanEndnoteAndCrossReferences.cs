/*
 * Grades the active Word document for an endnote task, a bookmark cross-reference task and a
 * combined footnote and endnote task, and sends each score with a short detail string to
 * ResultReporter.Report under the caller's task id. Each method returns 0 without reporting when
 * Word has no open document or MissingArgs.ActiveDocument is null, and returns 1 only when Report
 * returns true. ValidateRomanEndnote awards all six points or none.
 * ValidateFootnoteAndRomanEndnote adds one point per passed step and stops at the first failed
 * step, so its score shows how far the chain got. The expected texts come from StringTable.Decode.
 */
using System.Windows.Forms;
using System.Windows;
using System.Data;
using System.Web;
using System;
using System.Linq;
using System.Resources;
using Microsoft.Office.Core;
using Microsoft.Vbe.Interop;
using Microsoft.Office.Interop.Access;
using Microsoft.Win32;
using Microsoft.Office.Interop.Word;
using System.Data.OleDb;
using Microsoft.Office.Interop.Access.Dao;
using System.Data.Common;
using System.Reflection.Emit;
using Microsoft.Office.Interop.Excel;
using ADODB;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using PowerP = Microsoft.Office.Interop.PowerPoint;
using MSWord = Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Outlook;

namespace Validation
{
    public partial class DocumentFormatChecker
    {
        /// <summary>
        /// Scores 6 when the document has exactly one endnote whose text holds an expected phrase,
        /// whose reference sits in the expected place and whose numbering is uppercase Roman, and 0
        /// otherwise.
        /// </summary>
        public static int ValidateRomanEndnote(int taskId)
        {
            int score = 0;
            // With no open documents nothing is reported and the method returns 0.
            if (MissingArgs.WordApplication.Documents.Count > 0)
            {
                if (MissingArgs.ActiveDocument != null)
                {
                    // Word collections are 1-based, so with a count of exactly one, Endnotes[1]
                    // below is the only endnote; zero or several endnotes leave the score at 0.
                    if (MissingArgs.ActiveDocument.Endnotes.Count == 1)
                    {
                        // Any one of the four decoded phrases is enough, and the comparison is
                        // case-sensitive.
                        if (MissingArgs.ActiveDocument.Endnotes[1].Range.Text.Contains(StringTable.Decode(1479148))
                            || MissingArgs.ActiveDocument.Endnotes[1].Range.Text.Contains(StringTable.Decode(1479261))
                            || MissingArgs.ActiveDocument.Endnotes[1].Range.Text.Contains(StringTable.Decode(1479276))
                            || MissingArgs.ActiveDocument.Endnotes[1].Range.Text.Contains(StringTable.Decode(724281)))
                        {
                            // The place of the reference is checked one of two ways, chosen by
                            // StateHolder.AccessVersion.
                            if (StateHolder.AccessVersion == StringTable.Decode(2012))
                            {
                                // In this branch the paragraph holding the endnote mark must begin
                                // with the expected text.
                                if (MissingArgs.ActiveDocument.Endnotes[1].Reference.Paragraphs[1].Range.Text.StartsWith(StringTable.Decode(1443644)))
                                {
                                    // The six increments below give a score of 6, reached only
                                    // when every condition above holds.
                                    if (MissingArgs.ActiveDocument.Endnotes.NumberStyle == Microsoft.Office.Interop.Word.WdNoteNumberStyle.wdNoteNumberStyleUppercaseRoman)
                                    {
                                        score++;
                                        score++;
                                        score++;
                                        score++;
                                        score++;
                                        score++;
                                    }
                                }
                            }
                            else
                            {
                                // In this branch the range just before the reference and the one
                                // before that must match the listed texts. The position test
                                // groups as (version match and Start < 3145) or Start < 30. A
                                // reference at Start 20 passes for any version, but one at Start
                                // 500 passes only when AccessVersion equals the decoded value.
                                if ((MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Text == StringTable.Decode(27212)
                                    || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Text == StringTable.Decode(1443709)
                                    || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Text == StringTable.Decode(410050))
                                    && (MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Previous().Text == StringTable.Decode(38577)
                                    || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Previous().Text == StringTable.Decode(1318090)
                                    || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Previous().Text == StringTable.Decode(963894)) &&
                                    (StateHolder.AccessVersion == StringTable.Decode(17179) && MissingArgs.ActiveDocument.Endnotes[1].Reference.Start < 3145 || MissingArgs.ActiveDocument.Endnotes[1].Reference.Start < 30))
                                {
                                    // The numbering style is tested last, so a correct mark with
                                    // the wrong style still scores 0.
                                    if (MissingArgs.ActiveDocument.Endnotes.NumberStyle == Microsoft.Office.Interop.Word.WdNoteNumberStyle.wdNoteNumberStyleUppercaseRoman)
                                    {
                                        score++;
                                        score++;
                                        score++;
                                        score++;
                                        score++;
                                        score++;
                                    }
                                }
                            }
                        }
                    }
                    // Reached whenever an active document exists, even when the endnote count was
                    // not one, so a score of 0 is still reported with the actual endnote count as
                    // detail.
                    if (ResultReporter.Report(taskId, score, MissingArgs.ActiveDocument.Endnotes.Count.ToString().Trim()))
                        return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Scores 1 when the document's first bookmark, as listed for cross-references, has an
        /// expected name and the first paragraph holds the matching text, and 0 otherwise.
        /// </summary>
        public static int ValidateCrossReferences(int taskId)
        {
            int score = 0;
            if (MissingArgs.WordApplication.Documents.Count > 0)
            {
                if (MissingArgs.ActiveDocument != null)
                {
                    try
                    {
                        // GetCrossReferenceItems returns the bookmark names as an Array.
                        Array listForBookmarks = (Array)((Microsoft.Office.Interop.Word.Document)MissingArgs.ActiveDocument).GetCrossReferenceItems(Microsoft.Office.Interop.Word.WdReferenceType.wdRefTypeBookmark);
                        // Index 1 is read as the first item. If the list is empty or the call
                        // fails, the catch below returns 0 without reporting.
                        var firstBookmark = listForBookmarks.GetValue(1);
                        // && binds tighter than ||, so either of two pairs qualifies. The first
                        // name needs one of two texts in the first paragraph, one of them
                        // case-sensitive and one lowercased. The second name needs its own text in
                        // the lowercased first paragraph.
                        if (firstBookmark.ToString() == StringTable.Decode(671445) && (MissingArgs.ActiveDocument.Paragraphs[1].Range.Text.Contains(StringTable.Decode(1479371)) || MissingArgs.ActiveDocument.Paragraphs[1].Range.Text.ToLower().Contains(StringTable.Decode(1479388))) || firstBookmark.ToString() == StringTable.Decode(1479413) && MissingArgs.ActiveDocument.Paragraphs[1].Range.Text.ToLower().Contains(StringTable.Decode(1479413)))
                            score++;
                    }
                    catch
                    {
                        // Any exception from the lookups ends the check here, so Report is never
                        // called for this task.
                        return 0;
                    }
                    // The detail string is twice the score, so a score of 1 is reported as "2" and
                    // a score of 0 as "0".
                    if (ResultReporter.Report(taskId, score, (score + score).ToString().Trim()))
                        return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Scores 0 to 7, one point per gate passed in order. For example, one footnote with
        /// matching text but two endnotes stops after the endnote count check with a score of 2.
        /// </summary>
        public static int ValidateFootnoteAndRomanEndnote(int taskId)
        {
            int score = 0;
            if (MissingArgs.WordApplication.Documents.Count > 0)
            {
                if (MissingArgs.ActiveDocument != null)
                {
                    // Footnote point: requires exactly one footnote, which then becomes
                    // Footnotes[1].
                    if (MissingArgs.ActiveDocument.Footnotes.Count == 1)
                    {
                        score++;
                        // Text point: the first three phrases are matched in the lowercased text.
                        // The fourth is matched after every occurrence of two decoded substrings
                        // is removed, so that phrase still matches when those substrings appear
                        // inside it.
                        if (MissingArgs.ActiveDocument.Footnotes[1].Range.Text.ToLower().Contains(StringTable.Decode(1478955))
                            || MissingArgs.ActiveDocument.Footnotes[1].Range.Text.ToLower().Contains(StringTable.Decode(1443578))
                            || MissingArgs.ActiveDocument.Footnotes[1].Range.Text.ToLower().Contains(StringTable.Decode(1445559))
                            || MissingArgs.ActiveDocument.Footnotes[1].Range.Text.ToLower().Replace(StringTable.Decode(16484), "").Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1479131)))
                        {
                            score++;
                            // Endnote count point: requires exactly one endnote.
                            if (MissingArgs.ActiveDocument.Endnotes.Count == 1)
                            {
                                score++;
                                // Endnote text point: the first two phrases are matched in
                                // lowercased text and the last three case-sensitively.
                                if (MissingArgs.ActiveDocument.Endnotes[1].Range.Text.ToLower().Contains(StringTable.Decode(1479424))
                                    || MissingArgs.ActiveDocument.Endnotes[1].Range.Text.ToLower().Contains(StringTable.Decode(1479477))
                                    || MissingArgs.ActiveDocument.Endnotes[1].Range.Text.Contains(StringTable.Decode(723668))
                                    || MissingArgs.ActiveDocument.Endnotes[1].Range.Text.Contains(StringTable.Decode(1479514))
                                    || MissingArgs.ActiveDocument.Endnotes[1].Range.Text.Contains(StringTable.Decode(1479161)))
                                {
                                    score++;
                                    // The range just before the endnote reference must equal one
                                    // of the listed texts to earn the next point.
                                    if (MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Text == StringTable.Decode(27212)
                                        || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Text == StringTable.Decode(280379)
                                        || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Text == StringTable.Decode(3903)
                                        || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Text == StringTable.Decode(1005)
                                        || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Text == StringTable.Decode(1454751)
                                        || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Text == StringTable.Decode(1454754)
                                        || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Text == StringTable.Decode(1005)
                                        || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Text == StringTable.Decode(3577))
                                    {
                                        score++;
                                        // The range before that one is matched against a second
                                        // list for the next point.
                                        if (MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Previous().Text == StringTable.Decode(38577)
                                            || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Previous().Text == StringTable.Decode(3903)
                                            || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Previous().Text == StringTable.Decode(27124)
                                            || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Previous().Text == StringTable.Decode(1202176)
                                            || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Previous().Text == StringTable.Decode(1454751)
                                            || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Previous().Text == StringTable.Decode(1454748)
                                            || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Previous().Text == StringTable.Decode(3577)
                                            || MissingArgs.ActiveDocument.Endnotes[1].Reference.Previous().Previous().Text == StringTable.Decode(407527))
                                        {
                                            score++;
                                            // The final point is for uppercase Roman endnote
                                            // numbering, tested only once every earlier gate has
                                            // passed.
                                            if (MissingArgs.ActiveDocument.Endnotes.NumberStyle == Microsoft.Office.Interop.Word.WdNoteNumberStyle.wdNoteNumberStyleUppercaseRoman)
                                                score++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The score is reported with the footnote count as detail, whatever score was
                    // reached.
                    if (ResultReporter.Report(taskId, score, MissingArgs.ActiveDocument.Footnotes.Count.ToString().Trim()))
                        return 1;
                }
            }
            // Reached when Word has no open document, there is no active document, or Report
            // returned false.
            return 0;
        }
    }
}
