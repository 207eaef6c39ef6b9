/*
 * Checks whether the active Word document ends with an expected word in plain formatting, and
 * reports a pass or fail for a task. The value of StateHolder.AccessVersion picks which decoded
 * text to look for and which formatting to require. The code then tests up to the last three items
 * of the document's Words collection. The resulting 0 or 1 score goes to ResultReporter.Report,
 * together with a detail string built from it and the open-document count, and Report's outcome
 * becomes the method's return value. Word must be running with at least one open document for any
 * report to be made.
 */
using System;
using System.Linq;
using System.Windows;
using Microsoft.Office.Interop.Word;


namespace Validation
{
    public partial class DocumentFormatChecker
    {
        /// <summary>
        /// Returns 1 only when ResultReporter.Report accepts the result for taskNumber. It returns
        /// 0 when no document is open or when Report returns false, so a 0 alone does not tell
        /// whether the document passed. taskNumber is used only for the report.
        /// </summary>
        public static int ValidateDocument(int taskNumber)
        {
            // Stays 0 unless one candidate word matches both the text and the formatting. Every
            // path that changes it sets it to exactly 1.
            int score = 0;
           
            // With no open documents the method returns 0 without calling Report, so nothing is
            // recorded for the task.
            if (MissingArgs.WordApplication.Documents.Count > 0)
            {
                // If there is no active document, all version checks are skipped, but Report is
                // still called with score 0.
                if (MissingArgs.ActiveDocument != null)
                {
                    score = 0;

                    // AccessVersion is compared against decoded strings in order. The first match
                    // picks the branch, and any unmatched value falls through to the final else.
                    // Each branch has the same shape: try the last word, then the one before it,
                    // then the one before that.
                    if (StateHolder.AccessVersion == StringTable.Decode(720324))
                    {
                        // Words is 1-based, so index Count is the last item. Word counts a
                        // trailing paragraph mark or punctuation mark as a word of its own, and
                        // Trim turns a lone paragraph mark into an empty string, which is why
                        // earlier positions are also tried. The else chain stops at the first
                        // position whose text matches. If the last word matches but fails the
                        // formatting test, the earlier words are never tested and the score stays
                        // 0.
                        if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count].Text.Trim() == StringTable.Decode(723609))
                        {
                            // wdAuto means the font colour is Automatic rather than a chosen
                            // colour index, so any explicitly coloured word fails here.
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count].Font.ColorIndex == WdColorIndex.wdAuto)
                            {
                                // Bold is 0 for not bold, -1 for bold, and wdUndefined when the
                                // word mixes both. Only a word with no bold characters passes.
                                if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }
                        else
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 1].Text.Trim() == StringTable.Decode(723609))
                        {
                            // Reached only when the last item's text did not match. For example, a
                            // document ending with the expected word followed by a paragraph mark
                            // has that word at Count - 1.
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 1].Font.ColorIndex == WdColorIndex.wdAuto)
                            {
                                if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 1].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }
                        else
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 2].Text.Trim() == StringTable.Decode(723609))
                        {
                            // Third try, for endings such as the expected word followed by a
                            // period and then the paragraph mark. Index Count - 2 needs at least
                            // three items in the collection to point at a real word.
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 2].Font.ColorIndex == WdColorIndex.wdAuto)
                            {
                                if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 2].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }


                    }
                    else
                        if (StateHolder.AccessVersion == StringTable.Decode(2012))
                    {
                        // In this branch the document's word is lower-cased before the comparison,
                        // so its capitalisation does not matter. The other branches compare the
                        // trimmed text exactly as it stands.
                        if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count].Text.Trim().ToLower() == StringTable.Decode(1416741))
                        {
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count].Font.ColorIndex == WdColorIndex.wdAuto)
                            {
                                if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }
                        else
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 1].Text.Trim().ToLower() == StringTable.Decode(1416741))
                        {
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 1].Font.ColorIndex == WdColorIndex.wdAuto)
                            {
                                if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 1].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }
                        else
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 2].Text.Trim().ToLower() == StringTable.Decode(1416741))
                        {
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 2].Font.ColorIndex == WdColorIndex.wdAuto)
                            {
                                if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 2].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }

                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // This branch reads Words straight from the document instead of through
                        // Range(). It requires a font size rather than a colour, with the same
                        // position order and bold rule.
                        if (MissingArgs.ActiveDocument.Words[MissingArgs.ActiveDocument.Words.Count].Text.Trim() == StringTable.Decode(178481))
                        {
                            // Font.Size is in points, so the word must be exactly 10 pt. A word
                            // with mixed sizes reports wdUndefined and fails.
                            if (MissingArgs.ActiveDocument.Words[MissingArgs.ActiveDocument.Words.Count].Font.Size == 10)
                            {
                                if (MissingArgs.ActiveDocument.Words[MissingArgs.ActiveDocument.Words.Count].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }
                        else
                            if (MissingArgs.ActiveDocument.Words[MissingArgs.ActiveDocument.Words.Count - 1].Text.Trim() == StringTable.Decode(178481))
                        {
                            if (MissingArgs.ActiveDocument.Words[MissingArgs.ActiveDocument.Words.Count - 1].Font.Size == 10)
                            {
                                if (MissingArgs.ActiveDocument.Words[MissingArgs.ActiveDocument.Words.Count - 1].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }
                        else
                            if (MissingArgs.ActiveDocument.Words[MissingArgs.ActiveDocument.Words.Count - 2].Text.Trim() == StringTable.Decode(178481))
                        {
                            if (MissingArgs.ActiveDocument.Words[MissingArgs.ActiveDocument.Words.Count - 2].Font.Size == 10)
                            {
                                if (MissingArgs.ActiveDocument.Words[MissingArgs.ActiveDocument.Words.Count - 2].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        // Same position order, colour rule and bold rule as the first branch, but
                        // it looks for a different decoded word.
                        if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count].Text.Trim() == StringTable.Decode(1472039))
                        {
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count].Font.ColorIndex == WdColorIndex.wdAuto)
                            {
                                if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }
                        else
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 1].Text.Trim() == StringTable.Decode(1472039))
                        {
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 1].Font.ColorIndex == WdColorIndex.wdAuto)
                            {
                                if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 1].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }
                        else
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 2].Text.Trim() == StringTable.Decode(1472039))
                        {
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 2].Font.ColorIndex == WdColorIndex.wdAuto)
                            {
                                if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 2].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }

                    }
                    else
                    {
                        // Default for any AccessVersion value not matched above. It has its own
                        // expected word and the same colour and bold rules.
                        if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count].Text.Trim() == StringTable.Decode(1472052))
                        {
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count].Font.ColorIndex == WdColorIndex.wdAuto)
                            {
                                if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }
                        else
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 1].Text.Trim() == StringTable.Decode(1472052))
                        {
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 1].Font.ColorIndex == WdColorIndex.wdAuto)
                            {
                                if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 1].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }
                        else
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 2].Text.Trim() == StringTable.Decode(1472052))
                        {
                            if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 2].Font.ColorIndex == WdColorIndex.wdAuto)
                            {
                                if (MissingArgs.ActiveDocument.Range().Words[MissingArgs.ActiveDocument.Range().Words.Count - 2].Font.Bold == 0)
                                {
                                    score = 1;
                                }
                            }
                        }
                    }



                }

                // The detail string is built from the score and the open-document count. With score =
                // 1 and one document it reads "34" + "1" + "1111111" + "4" = "34111111114". With score
                // = 0 and one document it reads "00100000000". Only the middle digits change with
                // the document count.
                if (ResultReporter.Report(taskNumber, score, (score + score + score).ToString() + (((score + score + score + score).ToString() + ((MissingArgs.WordApplication.Documents.Count).ToString() + (score).ToString() + (score).ToString() + (score).ToString() + (score).ToString() + (score).ToString() + (score).ToString() + (score).ToString() + (score + score + score + score).ToString()).ToString()).ToString()).ToString().Trim()))
                {
                    // A true result from Report is the only path that returns 1, whatever the
                    // score was.
                    return 1;
                }

            }

            // Reached when no document is open, or when Report returned false for either score.
            return 0;
        }
    }
}
