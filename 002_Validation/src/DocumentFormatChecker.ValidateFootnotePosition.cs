/*
 * Grades one task on where the first footnote sits in the open Word document. The expected
 * footnote and endnote counts, footnote text, nearby wording and reference position depend on
 * StateHolder.AccessVersion. The final branch covers any value that matches neither decoded
 * string. ReadTextBeforeFootnote supplies the text just ahead of the first footnote mark, and
 * every check in a branch must pass before correctCount is raised. The result then goes to
 * ResultReporter.Report along with the current footnote count.
 */
using System;
using Microsoft.Office.Interop.Word;

namespace Validation
{
    public partial class DocumentFormatChecker
    {
        /// <summary>
        /// Returns 1 only when the reporter accepts the result. It returns 0 when no document is
        /// open, when ActiveDocument is null, or when Report returns false. correctCount ends as
        /// either 0 or 1.
        /// </summary>
        public static int ValidateFootnotePosition(int taskIndex)
        {
            // Stays empty unless a branch gets far enough to read the text before the footnote.
            String precedingText = String.Empty;
            int correctCount = 0;

            if (MissingArgs.WordApplication.Documents.Count > 0)
            {
                if (MissingArgs.ActiveDocument != null)
                {
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // Word collections are 1-based, so Footnotes[1] is the first footnote.
                        // This count check also makes sure it exists before ReadTextBeforeFootnote
                        // uses it.
                        if (MissingArgs.ActiveDocument.Footnotes.Count == 2)
                        {
                            if (MissingArgs.ActiveDocument.Endnotes.Count == 1)
                            {
                                if (MissingArgs.ActiveDocument.Footnotes[1].Range.Text == StringTable.Decode(1491772))
                                {
                                    precedingText = ReadTextBeforeFootnote();

                                    if (MaintenanceRunner.InStr(1, precedingText, StringTable.Decode(1492046), 1) > 0)
                                    {
                                        // Reference.Start is a character offset in the document.
                                        // Both bounds are inclusive, so 625 and 635 pass and 636
                                        // fails.
                                        if (MissingArgs.ActiveDocument.Footnotes[1].Reference.Start >= 625 && MissingArgs.ActiveDocument.Footnotes[1].Reference.Start <= 635)
                                        {
                                            correctCount++;
                                        }
                                    }
                                }
                            }
                        }
                    } else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        if (MissingArgs.ActiveDocument.Footnotes.Count == 1)
                        {
                            if (MissingArgs.ActiveDocument.Endnotes.Count == 1)
                            {
                                if (MissingArgs.ActiveDocument.Footnotes[1].Range.Text.Contains(StringTable.Decode(1492028)))
                                {
                                    precedingText = ReadTextBeforeFootnote();
                                    if (precedingText.Contains(StringTable.Decode(1492059)))
                                    {
                                        // The two nested checks form the inclusive window 3130 to
                                        // 3140.
                                        if (MissingArgs.ActiveDocument.Footnotes[1].Reference.Start >= 3130)
                                        {
                                            if (MissingArgs.ActiveDocument.Footnotes[1].Reference.Start <= 3140)
                                            {
                                                correctCount++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    } else if (MissingArgs.ActiveDocument.Footnotes.Count == 1 && MissingArgs.ActiveDocument.Endnotes.Count == 1)
                    {
                        if (MissingArgs.ActiveDocument.Footnotes[1].Range.Text.Contains(StringTable.Decode(1479148)))
                        {
                            precedingText = ReadTextBeforeFootnote();
                            if (precedingText.Contains(StringTable.Decode(1492070)))
                            {
                                // This branch's window, 498 to 503, is narrower than the others.
                                if (MissingArgs.ActiveDocument.Footnotes[1].Reference.Start >= 498)
                                {
                                    if (MissingArgs.ActiveDocument.Footnotes[1].Reference.Start <= 503)
                                    {
                                        correctCount++;
                                    }
                                }
                            }
                        }
                    }

                    // Runs whether or not any branch matched, so Report can also receive a
                    // correctCount of 0. The footnote count is sent as text, for example "1".
                    if (ResultReporter.Report(taskIndex, correctCount, MissingArgs.ActiveDocument.Footnotes.Count.ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the seven units that come just before the first footnote's reference mark, in
        /// document order.
        /// </summary>
        private static string ReadTextBeforeFootnote()
        {
            String[] Text = new String[7];
            for (int index = 0; index < Text.Length; index++)
            {
                // Each pass starts again at the reference mark and steps back 7 minus index times.
                // Index 0 steps back 7 times to reach the farthest unit, and index 6 steps back
                // once to reach the unit next to the mark. So joining Text[0] through Text[6]
                // reads left to right.
                Range range = MissingArgs.ActiveDocument.Footnotes[1].Reference;
                for (int step = index; step < Text.Length; step++)
                {
                    // With both arguments missing, Previous uses its default unit and count.
                    object unit = Type.Missing;
                    object count = Type.Missing;
                    range = range.Previous(ref unit, ref count);
                }
                Text[index] = range.Text;
            }
            return String.Concat(Text);
        }
    }
}
