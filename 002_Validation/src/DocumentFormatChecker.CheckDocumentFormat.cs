/*
 * Grades the border and shading formatting of a submitted Word document for one question and
 * returns a score. CheckDocumentFormat opens the submission through OpenDocument, saves it to a
 * second path and back again, then examines fixed paragraphs of MissingArgs.ActiveDocument. Each
 * check either adds a point and calls MaintenanceRunner.MarkPassed with a numeric id, or appends
 * that id's FailMessage text to a running message. Which paragraph index, word count and word
 * positions count as correct depends on StateHolder.AccessVersion. Afterwards a different file is
 * opened, the score is zeroed when MissingArgs.Overrides is locked, and in certain sessions the
 * result is reported or printed together with the collected messages.
 */
using System;
using Word = Microsoft.Office.Interop.Word;

namespace Validation
{
    public partial class DocumentFormatChecker
    {
        /// <summary>
        /// Returns the raw score, which the increments below cap at 20, unless the session branch
        /// at the end replaces it with the entry's maximum or with 0. questionIndex is only passed
        /// on to ResultReporter.Report. Several ids are marked passed once when their paragraph
        /// exists and again when its word count matches.
        /// </summary>
        public static int CheckDocumentFormat(int questionIndex)
        {
            // Collects FailMessage text for every failed check. An empty message at the end is
            // what lets the success path report full marks.
            string message = "";
            // Incremented once per passed formatting check. Reaching all 20 increments gives 20
            // before any override.
            int score = 0;
            MemoryCleaner.Refresh();
            // Shared by the paragraph-1, top-and-bottom and side blocks. Each block sets it to
            // false before testing, so one block's result does not carry into the next.
            bool passed;
            // Default file-name part for the submission path. It is replaced below when
            // AccessVersion matches the string StringTable.Decode(17179) returns.
            string fileSuffix = StringTable.Decode(1476756);
            // This same comparison with Decode(17179) also selects the alternate word counts and
            // paragraph indices used in the checks below.
            if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                // Only the suffix changes here; the rest of the path is built the same way for
                // every version.
                fileSuffix = StringTable.Decode(1476739);
            }
            // The submission path is DatabasePath, then a fixed part, then the Decode(260467) part
            // when the version matches Decode(1986) or fileSuffix otherwise, then an extra ending
            // when any of the four flags is set. Everything up to the final else runs only when
            // this open returns true; otherwise no check runs and score stays 0.
            if (OpenDocument(ref MissingArgs.ActiveDocument, StateHolder.DatabasePath + StringTable.Decode(172243) + MaintenanceRunner.Choose(StateHolder.AccessVersion == StringTable.Decode(1986), StringTable.Decode(260467), fileSuffix) + MaintenanceRunner.Choose(UseAlternateWorkbookA || HideComments || (IncludeNotes || CompactOutput), StringTable.Decode(367282), "")))
            {
                // Any exception from either SaveAs is swallowed. The checks then still run against
                // whatever document is active, even if the copy or the save back failed.
                try
                {
                    // backupDocument and workingDocument both read the same
                    // MissingArgs.ActiveDocument field, so both SaveAs calls act on the one open
                    // document. The first SaveAs moves it to the copy path; the second moves it
                    // back.
                    Word.Document backupDocument = MissingArgs.ActiveDocument;
                    // On _Document, SaveAs takes sixteen ref object parameters, with the file name
                    // first. Passing Type.Missing for the others lets Word apply its own default
                    // for each option.
                    object arg1 = StateHolder.DatabasePath + StringTable.Decode(1500561);
                    object arg2 = Type.Missing;
                    object arg3 = Type.Missing;
                    object arg4 = Type.Missing;
                    object arg5 = Type.Missing;
                    object arg6 = Type.Missing;
                    object arg7 = Type.Missing;
                    object arg8 = Type.Missing;
                    object arg9 = Type.Missing;
                    object arg10 = Type.Missing;
                    object arg11 = Type.Missing;
                    object arg12 = Type.Missing;
                    object arg13 = Type.Missing;
                    object arg14 = Type.Missing;
                    object arg15 = Type.Missing;
                    object arg16 = Type.Missing;
                    ((Word._Document)backupDocument).SaveAs(ref arg1, ref arg2, ref arg3, ref arg4, ref arg5, ref arg6, ref arg7, ref arg8, ref arg9, ref arg10, ref arg11, ref arg12, ref arg13, ref arg14, ref arg15, ref arg16);
                    Word.Document workingDocument = MissingArgs.ActiveDocument;
                    // This saves the document back under the path it was opened from, so later
                    // edits and checks apply to the submitted file again. The opened path also has
                    // the optional trailing part of the first OpenDocument call, which this path leaves off.
                    arg16 = StateHolder.DatabasePath + StringTable.Decode(172243) + MaintenanceRunner.Choose(StateHolder.AccessVersion == StringTable.Decode(1986), StringTable.Decode(260467), fileSuffix);
                    // Every variable other than arg16 is reset to Type.Missing, so the second call
                    // passes only a file name.
                    arg15 = Type.Missing;
                    arg14 = Type.Missing;
                    arg13 = Type.Missing;
                    arg12 = Type.Missing;
                    arg11 = Type.Missing;
                    arg10 = Type.Missing;
                    arg9 = Type.Missing;
                    arg8 = Type.Missing;
                    arg7 = Type.Missing;
                    arg6 = Type.Missing;
                    arg5 = Type.Missing;
                    arg4 = Type.Missing;
                    arg3 = Type.Missing;
                    arg2 = Type.Missing;
                    // arg1 still holds the copy path from the first SaveAs and is passed as the
                    // sixteenth argument below. Resetting it keeps that path out of the final
                    // SaveAs option.
                    arg1 = Type.Missing;
                    ((Word._Document)workingDocument).SaveAs(ref arg16, ref arg15, ref arg14, ref arg13, ref arg12, ref arg11, ref arg10, ref arg9, ref arg8, ref arg7, ref arg6, ref arg5, ref arg4, ref arg3, ref arg2, ref arg1);
                }
                catch
                {
                }
                // PrepareDocument receives the ActiveDocument field by ref and runs before any
                // check reads the document. It runs whether or not the copy-and-save-back step
                // succeeded.
                bool prepared = PrepareDocument(ref MissingArgs.ActiveDocument);
                // These are reset here, after the open and save steps, so the checks always start
                // from a score of zero, an empty message and passed set to false.
                score = 0;
                message = "";
                passed = false;
                // The field is read only after PrepareDocument returns, because that call takes it
                // by ref and could replace it. Every check below uses this one reference.
                Word._Document document = MissingArgs.ActiveDocument;
                // Word collections are 1-based, so Paragraphs[1] is the first paragraph. Each
                // block tests Paragraphs.Count first, because indexing past the end of the
                // collection raises an error.
                if (document.Paragraphs.Count >= 1)
                {
                    // Id 1638 is marked passed as soon as a first paragraph exists. It is marked
                    // again below when the word count matches, and gets failure text when the
                    // count does not.
                    MaintenanceRunner.MarkPassed(1638, true, false);
                    // Outside the 17179 version, the first paragraph must have exactly 4 words in
                    // Word's Range.Words count, which counts punctuation as separate words. The
                    // border must sit on words 2 and 3 themselves, and the paragraph must have no
                    // border of its own.
                    if (StateHolder.AccessVersion != StringTable.Decode(17179))
                    {
                        if (document.Paragraphs[1].Range.Words.Count == 4)
                        {
                            MaintenanceRunner.MarkPassed(1638, true, false);
                            // All eight nested tests must hold: top, bottom, left and right
                            // borders visible on word 2, then the same four on word 3. Any hidden
                            // side leaves passed false, which gives 1639 its failure text.
                            if (document.Paragraphs[1].Range.Words[2].Borders[Word.WdBorderType.wdBorderTop].Visible)
                            {
                                if (document.Paragraphs[1].Range.Words[2].Borders[Word.WdBorderType.wdBorderBottom].Visible)
                                {
                                    if (document.Paragraphs[1].Range.Words[2].Borders[Word.WdBorderType.wdBorderLeft].Visible)
                                    {
                                        if (document.Paragraphs[1].Range.Words[2].Borders[Word.WdBorderType.wdBorderRight].Visible)
                                        {
                                            if (document.Paragraphs[1].Range.Words[3].Borders[Word.WdBorderType.wdBorderTop].Visible)
                                            {
                                                if (document.Paragraphs[1].Range.Words[3].Borders[Word.WdBorderType.wdBorderBottom].Visible)
                                                {
                                                    if (document.Paragraphs[1].Range.Words[3].Borders[Word.WdBorderType.wdBorderLeft].Visible)
                                                    {
                                                        if (document.Paragraphs[1].Range.Words[3].Borders[Word.WdBorderType.wdBorderRight].Visible)
                                                        {
                                                            // All four paragraph-level borders must be hidden. A
                                                            // border applied to the whole paragraph therefore
                                                            // fails this check even when the word-level tests
                                                            // pass.
                                                            if (!document.Paragraphs[1].Format.Borders[Word.WdBorderType.wdBorderTop].Visible)
                                                            {
                                                                if (!document.Paragraphs[1].Format.Borders[Word.WdBorderType.wdBorderBottom].Visible)
                                                                {
                                                                    if (!document.Paragraphs[1].Format.Borders[Word.WdBorderType.wdBorderLeft].Visible)
                                                                    {
                                                                        if (!document.Paragraphs[1].Format.Borders[Word.WdBorderType.wdBorderRight].Visible)
                                                                        {
                                                                            // Reached only when all twelve border conditions
                                                                            // hold.
                                                                            passed = true;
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
                            // A wrong word count adds 1638's text here. Because passed stays
                            // false, 1639's text follows at the check below.
                            message += MaintenanceRunner.FailMessage(1638, false, false, -1);
                        }
                    }
                    else if (document.Paragraphs[1].Range.Words.Count == 5)
                    {
                        // In the 17179 version the first paragraph has 5 words, and the border is
                        // tested on the whole paragraph range rather than on single words.
                        // Paragraph-level borders are not required to be hidden.
                        MaintenanceRunner.MarkPassed(1638, true, false);
                        // Range.Borders here covers the entire first-paragraph range; all four
                        // sides must be visible.
                        if (document.Paragraphs[1].Range.Borders[Word.WdBorderType.wdBorderTop].Visible)
                        {
                            if (document.Paragraphs[1].Range.Borders[Word.WdBorderType.wdBorderBottom].Visible)
                            {
                                if (document.Paragraphs[1].Range.Borders[Word.WdBorderType.wdBorderLeft].Visible)
                                {
                                    if (document.Paragraphs[1].Range.Borders[Word.WdBorderType.wdBorderRight].Visible)
                                    {
                                        passed = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // In the 17179 version a count other than 5 fails 1638, and 1639 follows
                        // because passed stays false.
                        message += MaintenanceRunner.FailMessage(1638, false, false, -1);
                    }
                    // One point and id 1639 for the paragraph-1 border, whichever version branch
                    // set passed.
                    if (passed)
                    {
                        score++;
                        MaintenanceRunner.MarkPassed(1639, true, false);
                    }
                    else
                    {
                        message += MaintenanceRunner.FailMessage(1639, false, false, -1);
                    }
                }
                else
                {
                    // With no paragraphs at all, both ids of this block get their failure text.
                    message += MaintenanceRunner.FailMessage(1638, false, false, -1);
                    message += MaintenanceRunner.FailMessage(1639, false, false, -1);
                }
                // Paragraph 3 is checked for background shading. Its expected word count is 67, or
                // 52 in the 17179 version, and either of two color values passes.
                if (document.Paragraphs.Count >= 3)
                {
                    MaintenanceRunner.MarkPassed(1641, true, false);
                    if (StateHolder.AccessVersion != StringTable.Decode(17179))
                    {
                        if (document.Paragraphs[3].Range.Words.Count == 67)
                        {
                            // 1641 is marked a second time once the word count matches; the
                            // shading then decides 1640.
                            MaintenanceRunner.MarkPassed(1641, true, false);
                            // BackgroundPatternColor is a WdColor value, cast to int to compare
                            // with raw numbers. Either 26367 or 49407 is accepted, while the
                            // feedback names 26367 as the expected color.
                            if ((int)document.Paragraphs[3].Shading.BackgroundPatternColor == 26367 || (int)document.Paragraphs[3].Shading.BackgroundPatternColor == 49407)
                            {
                                score++;
                                MaintenanceRunner.MarkPassed(1640, true, false);
                            }
                            else
                            {
                                string feedback = "";
                                // The first AddDetail call records the expected value and the
                                // second records the actual one. FailMessage is then called with
                                // its second argument set to true, which appears to pull these
                                // details into the text.
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), MaintenanceRunner.ColorName(26367, false));
                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), MaintenanceRunner.ColorName((int)document.Paragraphs[3].Shading.BackgroundPatternColor, false));
                                feedback = MaintenanceRunner.FailMessage(1640, true, false, -1);
                                // Color failure text ends with Environment.NewLine, while plain
                                // FailMessage results are appended without one.
                                message = message + feedback + Environment.NewLine;
                            }
                        }
                        else
                        {
                            // A wrong word count fails both ids, because the shading is then never
                            // tested.
                            message += MaintenanceRunner.FailMessage(1641, false, false, -1);
                            message += MaintenanceRunner.FailMessage(1640, false, false, -1);
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // Same shading test as above; only the expected word count differs, 52
                        // instead of 67.
                        if (document.Paragraphs[3].Range.Words.Count == 52)
                        {
                            MaintenanceRunner.MarkPassed(1641, true, false);
                            if ((int)document.Paragraphs[3].Shading.BackgroundPatternColor == 26367 || (int)document.Paragraphs[3].Shading.BackgroundPatternColor == 49407)
                            {
                                score++;
                                MaintenanceRunner.MarkPassed(1640, true, false);
                            }
                            else
                            {
                                string feedback = "";
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), MaintenanceRunner.ColorName(26367, false));
                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), MaintenanceRunner.ColorName((int)document.Paragraphs[3].Shading.BackgroundPatternColor, false));
                                feedback = MaintenanceRunner.FailMessage(1640, true, false, -1);
                                message = message + feedback + Environment.NewLine;
                            }
                        }
                        else
                        {
                            message += MaintenanceRunner.FailMessage(1641, false, false, -1);
                            message += MaintenanceRunner.FailMessage(1640, false, false, -1);
                        }
                    }
                }
                else
                {
                    message += MaintenanceRunner.FailMessage(1641, false, false, -1);
                }
                // Checks a boxed paragraph at index 5 in the 1986 version, or 6 otherwise. Count
                // >= 5 lets the block start, but paragraph 6 is read only after its own Count >= 6
                // test.
                if (document.Paragraphs.Count >= 5)
                {
                    if (StateHolder.AccessVersion != StringTable.Decode(17179))
                    {
                        // && binds tighter than ||, so this reads (paragraph 5 has 5 words and the
                        // version is 1986) or (a sixth paragraph exists with 5 words). For
                        // example, with 5 paragraphs in a version other than 1986, the first half
                        // is false and Count >= 6 stops the second half before Paragraphs[6] is
                        // read, so the block fails.
                        if (document.Paragraphs[5].Range.Words.Count == 5 && StateHolder.AccessVersion == StringTable.Decode(1986) || document.Paragraphs.Count >= 6 && document.Paragraphs[6].Range.Words.Count == 5)
                        {
                            // The tested index follows the version alone, not which half of the
                            // condition matched.
                            int borderedIndex = StateHolder.AccessVersion == StringTable.Decode(1986) ? 5 : 6;
                            MaintenanceRunner.MarkPassed(1643, true, false);
                            // All four paragraph-level borders must be visible. A single hidden
                            // side fails 1642, while 1643 stays marked passed.
                            if (document.Paragraphs[borderedIndex].Format.Borders[Word.WdBorderType.wdBorderTop].Visible
                                && document.Paragraphs[borderedIndex].Format.Borders[Word.WdBorderType.wdBorderBottom].Visible
                                && document.Paragraphs[borderedIndex].Format.Borders[Word.WdBorderType.wdBorderLeft].Visible
                                && document.Paragraphs[borderedIndex].Format.Borders[Word.WdBorderType.wdBorderRight].Visible)
                            {
                                // One point for the boxed paragraph, the same in either version
                                // branch.
                                score++;
                                MaintenanceRunner.MarkPassed(1642, true, false);
                            }
                            else
                            {
                                message += MaintenanceRunner.FailMessage(1642, false, false, -1);
                            }
                        }
                        else
                        {
                            message += MaintenanceRunner.FailMessage(1643, false, false, -1);
                            message += MaintenanceRunner.FailMessage(1642, false, false, -1);
                        }
                    }
                    else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // The 17179 version expects the boxed paragraph at index 6 with 24 words.
                        // The Count >= 6 guard comes first, so a short document fails instead of
                        // reading a missing paragraph.
                        if (document.Paragraphs.Count >= 6 && document.Paragraphs[6].Range.Words.Count == 24)
                        {
                            int borderedIndex = 6;
                            MaintenanceRunner.MarkPassed(1643, true, false);
                            if (document.Paragraphs[borderedIndex].Format.Borders[Word.WdBorderType.wdBorderTop].Visible
                                && document.Paragraphs[borderedIndex].Format.Borders[Word.WdBorderType.wdBorderBottom].Visible
                                && document.Paragraphs[borderedIndex].Format.Borders[Word.WdBorderType.wdBorderLeft].Visible
                                && document.Paragraphs[borderedIndex].Format.Borders[Word.WdBorderType.wdBorderRight].Visible)
                            {
                                score++;
                                MaintenanceRunner.MarkPassed(1642, true, false);
                            }
                            else
                            {
                                message += MaintenanceRunner.FailMessage(1642, false, false, -1);
                            }
                        }
                        else
                        {
                            message += MaintenanceRunner.FailMessage(1643, false, false, -1);
                            message += MaintenanceRunner.FailMessage(1642, false, false, -1);
                        }
                    }
                }
                // The framed paragraph carries up to 14 points. Each of the four sides earns one
                // for being visible, one for its color and one for a 3 pt width, plus one for the
                // shading texture and one for the shading color.
                if (document.Paragraphs.Count >= 7)
                {
                    // Index 7 in the 1986 version and 8 otherwise. The 17179 assignment below sets
                    // the same 8 the ternary already gives.
                    int framedIndex = StateHolder.AccessVersion == StringTable.Decode(1986) ? 7 : 8;
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        framedIndex = 8;
                    }
                    // Count >= framedIndex comes first because the block starts at 7 paragraphs
                    // while framedIndex can be 8. The word test groups as (18 words and version
                    // 1986) or 22 words in any version or (43 words and version 17179). For
                    // example, a 22-word paragraph at framedIndex passes in every version.
                    if (document.Paragraphs.Count >= framedIndex && (document.Paragraphs[framedIndex].Range.Words.Count == 18 && StateHolder.AccessVersion == StringTable.Decode(1986) || (document.Paragraphs[framedIndex].Range.Words.Count == 22 || document.Paragraphs[framedIndex].Range.Words.Count == 43 && StateHolder.AccessVersion == StringTable.Decode(17179))))
                    {
                        // 1658 records that the framed paragraph was found. The side checks that
                        // follow are independent, so one failing side does not stop the others.
                        MaintenanceRunner.MarkPassed(1658, true, false);
                        string borderFeedback;
                        int lineWidthPoints;
                        // A side's color and width are tested only when that side is visible. A
                        // hidden side adds only its visibility failure text, not the color or
                        // width text.
                        if (document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderLeft].Visible)
                        {
                            // Visibility alone earns a point, before the color and width are
                            // judged.
                            score++;
                            MaintenanceRunner.MarkPassed(1646, true, false);
                            // Either 32768 or 5287936 passes for the left border. The feedback
                            // names 32768 as expected and the border's actual color as found.
                            if ((int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderLeft].Color == 32768 || (int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderLeft].Color == 5287936)
                            {
                                score++;
                                MaintenanceRunner.MarkPassed(1644, true, false);
                            }
                            else
                            {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), MaintenanceRunner.ColorName(32768, false));
                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), MaintenanceRunner.ColorName((int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderLeft].Color, false));
                                borderFeedback = MaintenanceRunner.FailMessage(1644, true, false, -1);
                                message = message + borderFeedback + Environment.NewLine;
                            }
                            // Compares against the WdLineWidth member for 3 pt, so any other
                            // width, thicker or thinner, fails.
                            if (document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderLeft].LineWidth == Word.WdLineWidth.wdLineWidth300pt)
                            {
                                score++;
                                MaintenanceRunner.MarkPassed(1645, true, false);
                            }
                            else
                            {
                                bool expected = true;
                                string label = StringTable.Decode(175424);
                                // WdLineWidth values are in eighths of a point, so dividing by 8
                                // gives points. For example, wdLineWidth150pt is 12, and 12 / 8
                                // gives 1 under integer division, so a 1.5 pt border is shown as
                                // 1.
                                lineWidthPoints = (int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderLeft].LineWidth / 8;
                                // A width failure records only one detail. It uses the same true
                                // flag and label the color checks use for the expected value, but
                                // carries the measured width.
                                MaintenanceRunner.AddDetail(expected, label, lineWidthPoints.ToString());
                                // No Environment.NewLine is added after width failures, unlike
                                // color failures.
                                message += MaintenanceRunner.FailMessage(1645, true, false, -1);
                            }
                        }
                        else
                        {
                            message += MaintenanceRunner.FailMessage(1646, false, false, -1);
                        }
                        // Top side: visible earns 1649, color earns 1647 and a 3 pt width earns
                        // 1648, each worth one point.
                        if (document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderTop].Visible)
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(1649, true, false);
                            // Accepts WdColor.wdColorBlack or either of two negative raw values
                            // read as ints. The expected color in the feedback is built from 0.
                            if (document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderTop].Color == Word.WdColor.wdColorBlack || ((int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderTop].Color == -587137025 || (int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderTop].Color == -16777216))
                            {
                                score++;
                                MaintenanceRunner.MarkPassed(1647, true, false);
                            }
                            else
                            {
                                string feedback = "";
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), MaintenanceRunner.ColorName(0, false));
                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), MaintenanceRunner.ColorName((int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderTop].Color, false));
                                feedback = MaintenanceRunner.FailMessage(1647, true, false, -1);
                                message = message + feedback + Environment.NewLine;
                            }
                            if (document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderTop].LineWidth == Word.WdLineWidth.wdLineWidth300pt)
                            {
                                score++;
                                MaintenanceRunner.MarkPassed(1648, true, false);
                            }
                            else
                            {
                                bool expected = true;
                                string label = StringTable.Decode(175424);
                                // Same eighths-of-a-point conversion as for the left side.
                                // wdLineWidth300pt is 24, and 24 / 8 is 3, the width these checks
                                // require.
                                Word.WdLineWidth lineWidth = document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderTop].LineWidth;
                                lineWidthPoints = (int)lineWidth / 8;
                                MaintenanceRunner.AddDetail(expected, label, lineWidthPoints.ToString());
                                message += MaintenanceRunner.FailMessage(1648, true, false, -1);
                            }
                        }
                        else
                        {
                            message += MaintenanceRunner.FailMessage(1649, false, false, -1);
                        }
                        // Right side: ids 1652, 1650 and 1651. Unlike the other sides, only one
                        // color value, 255, is accepted.
                        if (document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderRight].Visible)
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(1652, true, false);
                            if ((int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderRight].Color == 255)
                            {
                                score++;
                                MaintenanceRunner.MarkPassed(1650, true, false);
                            }
                            else
                            {
                                string feedback = "";
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), MaintenanceRunner.ColorName(255, false));
                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), MaintenanceRunner.ColorName((int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderRight].Color, false));
                                feedback = MaintenanceRunner.FailMessage(1650, true, false, -1);
                                message = message + feedback + Environment.NewLine;
                            }
                            if (document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderRight].LineWidth == Word.WdLineWidth.wdLineWidth300pt)
                            {
                                score++;
                                MaintenanceRunner.MarkPassed(1651, true, false);
                            }
                            else
                            {
                                bool expected = true;
                                string label = StringTable.Decode(175424);
                                lineWidthPoints = (int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderRight].LineWidth / 8;
                                MaintenanceRunner.AddDetail(expected, label, lineWidthPoints.ToString());
                                message += MaintenanceRunner.FailMessage(1651, true, false, -1);
                            }
                        }
                        else
                        {
                            message += MaintenanceRunner.FailMessage(1652, false, false, -1);
                        }
                        // Bottom side: ids 1655, 1653 and 1654. Either 16711680 or 12611584
                        // passes, and the feedback names 16711680.
                        if (document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderBottom].Visible)
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(1655, true, false);
                            if ((int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderBottom].Color == 16711680 || (int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderBottom].Color == 12611584)
                            {
                                score++;
                                MaintenanceRunner.MarkPassed(1653, true, false);
                            }
                            else
                            {
                                string feedback = "";
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), MaintenanceRunner.ColorName(16711680, false));
                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), MaintenanceRunner.ColorName((int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderBottom].Color, false));
                                feedback = MaintenanceRunner.FailMessage(1653, true, false, -1);
                                message = message + feedback + Environment.NewLine;
                            }
                            // Same 3 pt width rule as the other three sides.
                            if (document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderBottom].LineWidth == Word.WdLineWidth.wdLineWidth300pt)
                            {
                                score++;
                                MaintenanceRunner.MarkPassed(1654, true, false);
                            }
                            else
                            {
                                bool expected = true;
                                string label = StringTable.Decode(175424);
                                lineWidthPoints = (int)document.Paragraphs[framedIndex].Format.Borders[Word.WdBorderType.wdBorderBottom].LineWidth / 8;
                                MaintenanceRunner.AddDetail(expected, label, lineWidthPoints.ToString());
                                message += MaintenanceRunner.FailMessage(1654, true, false, -1);
                            }
                        }
                        else
                        {
                            message += MaintenanceRunner.FailMessage(1655, false, false, -1);
                        }
                        // The shading texture must be one of two raw values, -10 or -4, read as
                        // ints.
                        if ((int)document.Paragraphs[framedIndex].Format.Shading.Texture == -10 || (int)document.Paragraphs[framedIndex].Format.Shading.Texture == -4)
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(1657, true, false);
                            // Groups as foreground 39423, 26367 or 49407, or foreground -603914241
                            // with background 49407 and texture -10 or -4. The enclosing test
                            // already requires texture -10 or -4, so the last case reduces to
                            // foreground -603914241 on background 49407. For example, foreground
                            // -603914241 on background 26367 fails.
                            if ((int)document.Paragraphs[framedIndex].Format.Shading.ForegroundPatternColor == 39423 || ((int)document.Paragraphs[framedIndex].Format.Shading.ForegroundPatternColor == 26367 || ((int)document.Paragraphs[framedIndex].Format.Shading.ForegroundPatternColor == 49407 || ((int)document.Paragraphs[framedIndex].Format.Shading.ForegroundPatternColor == -603914241 && ((int)document.Paragraphs[framedIndex].Format.Shading.BackgroundPatternColor == 49407 && (int)document.Paragraphs[framedIndex].Format.Shading.Texture == -10) || (int)document.Paragraphs[framedIndex].Format.Shading.ForegroundPatternColor == -603914241 && (int)document.Paragraphs[framedIndex].Format.Shading.BackgroundPatternColor == 49407 && (int)document.Paragraphs[framedIndex].Format.Shading.Texture == -4))))
                            {
                                score++;
                                MaintenanceRunner.MarkPassed(1656, true, false);
                            }
                            else
                            {
                                string feedback = "";
                                // The feedback names 26367 as expected and reports the foreground
                                // color, not the background, as found.
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), MaintenanceRunner.ColorName(26367, false));
                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), MaintenanceRunner.ColorName((int)document.Paragraphs[framedIndex].Format.Shading.ForegroundPatternColor, false));
                                feedback = MaintenanceRunner.FailMessage(1656, true, false, -1);
                                message = message + feedback + Environment.NewLine;
                            }
                        }
                        else
                        {
                            // A wrong texture fails 1657 and leaves 1656 untested, with no text of
                            // its own.
                            message += MaintenanceRunner.FailMessage(1657, false, false, -1);
                        }
                    }
                    else
                    {
                        // Wrong position or word count gives all thirteen ids of the framed block
                        // failure text, from 1658 down to 1646, since none of them was tested.
                        message += MaintenanceRunner.FailMessage(1658, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1657, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1656, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1655, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1654, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1653, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1652, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1651, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1650, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1649, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1648, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1647, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1646, false, false, -1);
                    }
                }
                // The top-and-bottom paragraph is index 10 in the 1986 version and 11 otherwise.
                // It must have top and bottom borders but neither left nor right.
                if (document.Paragraphs.Count >= 10)
                {
                    int topBottomIndex = StateHolder.AccessVersion == StringTable.Decode(1986) ? 10 : 11;
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        topBottomIndex = 11;
                    }
                    // 1660 is marked passed on entering and again when the word count matches. A
                    // wrong count adds its failure text instead.
                    MaintenanceRunner.MarkPassed(1660, true, false);
                    // Groups as 31 words in any version, or 36 words in the 17179 version. Count
                    // >= topBottomIndex guards index 11 in a document of exactly ten paragraphs.
                    if (document.Paragraphs.Count >= topBottomIndex && (document.Paragraphs[topBottomIndex].Range.Words.Count == 31 || document.Paragraphs[topBottomIndex].Range.Words.Count == 36 && StateHolder.AccessVersion == StringTable.Decode(17179)))
                    {
                        // passed may still be true from the paragraph-1 block, so it is cleared
                        // first.
                        passed = false;
                        MaintenanceRunner.MarkPassed(1660, true, false);
                        // Top and bottom visible with left and right hidden sets passed. A full
                        // box, or a single line, fails.
                        if (document.Paragraphs[topBottomIndex].Format.Borders[Word.WdBorderType.wdBorderTop].Visible)
                        {
                            if (document.Paragraphs[topBottomIndex].Format.Borders[Word.WdBorderType.wdBorderBottom].Visible)
                            {
                                if (!document.Paragraphs[topBottomIndex].Format.Borders[Word.WdBorderType.wdBorderLeft].Visible)
                                {
                                    if (!document.Paragraphs[topBottomIndex].Format.Borders[Word.WdBorderType.wdBorderRight].Visible)
                                    {
                                        passed = true;
                                    }
                                }
                            }
                        }
                        // One point and 1659 only for the exact top-and-bottom pattern.
                        if (passed)
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(1659, true, false);
                        }
                        else
                        {
                            message += MaintenanceRunner.FailMessage(1659, false, false, -1);
                        }
                    }
                    else
                    {
                        // Both ids fail when the paragraph is missing or its word count is off.
                        message += MaintenanceRunner.FailMessage(1660, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1659, false, false, -1);
                    }
                }
                else
                {
                    // Fewer than ten paragraphs gives the same two failures.
                    message += MaintenanceRunner.FailMessage(1660, false, false, -1);
                    message += MaintenanceRunner.FailMessage(1659, false, false, -1);
                }
                // The side-bordered paragraph is index 12 in the 1986 version and 13 otherwise. It
                // is scored twice: once for its paragraph borders (1661) and once for borders on
                // specific words (1662).
                if (document.Paragraphs.Count >= 12)
                {
                    int sideIndex = StateHolder.AccessVersion == StringTable.Decode(1986) ? 12 : 13;
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        sideIndex = 13;
                    }
                    MaintenanceRunner.MarkPassed(1663, true, false);
                    // Groups as (43 words and version 1986) or 38 words in any version or (46
                    // words and version 17179). The word indices read below, up to 23, fall inside
                    // every accepted count.
                    if (document.Paragraphs.Count >= sideIndex && (document.Paragraphs[sideIndex].Range.Words.Count == 43 && StateHolder.AccessVersion == StringTable.Decode(1986) || (document.Paragraphs[sideIndex].Range.Words.Count == 38 || document.Paragraphs[sideIndex].Range.Words.Count == 46 && StateHolder.AccessVersion == StringTable.Decode(17179))))
                    {
                        MaintenanceRunner.MarkPassed(1663, true, false);
                        passed = false;
                        // Mirror of the top-and-bottom check: left and right must be visible, top
                        // and bottom hidden.
                        if (!document.Paragraphs[sideIndex].Format.Borders[Word.WdBorderType.wdBorderTop].Visible)
                        {
                            if (!document.Paragraphs[sideIndex].Format.Borders[Word.WdBorderType.wdBorderBottom].Visible)
                            {
                                if (document.Paragraphs[sideIndex].Format.Borders[Word.WdBorderType.wdBorderLeft].Visible)
                                {
                                    if (document.Paragraphs[sideIndex].Format.Borders[Word.WdBorderType.wdBorderRight].Visible)
                                    {
                                        passed = true;
                                    }
                                }
                            }
                        }
                        // One point and 1661 for the left-and-right paragraph borders.
                        if (passed)
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(1661, true, false);
                        }
                        else
                        {
                            message += MaintenanceRunner.FailMessage(1661, false, false, -1);
                        }
                        // Cleared again so the 1661 result does not carry into the word-level
                        // test.
                        passed = false;
                        // Which words must show a border depends on the version. The tests that
                        // require neighbouring words to be clear confine the border to just that
                        // run of words.
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            // 1986 version: words 16 and 17 have a top border, while words 15 and
                            // 18 on either side do not.
                            if (document.Paragraphs[sideIndex].Range.Words[16].Borders[Word.WdBorderType.wdBorderTop].Visible)
                            {
                                if (document.Paragraphs[sideIndex].Range.Words[17].Borders[Word.WdBorderType.wdBorderTop].Visible)
                                {
                                    if (!document.Paragraphs[sideIndex].Range.Words[15].Borders[Word.WdBorderType.wdBorderTop].Visible)
                                    {
                                        if (!document.Paragraphs[sideIndex].Range.Words[18].Borders[Word.WdBorderType.wdBorderTop].Visible)
                                        {
                                            passed = true;
                                        }
                                    }
                                }
                            }
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            // 17179 version: word 21 has a top border and word 23 has right,
                            // bottom and left borders. No neighbouring word is required to be
                            // clear.
                            if (document.Paragraphs[sideIndex].Range.Words[21].Borders[Word.WdBorderType.wdBorderTop].Visible)
                            {
                                if (document.Paragraphs[sideIndex].Range.Words[23].Borders[Word.WdBorderType.wdBorderRight].Visible)
                                {
                                    if (document.Paragraphs[sideIndex].Range.Words[23].Borders[Word.WdBorderType.wdBorderBottom].Visible)
                                    {
                                        if (document.Paragraphs[sideIndex].Range.Words[23].Borders[Word.WdBorderType.wdBorderLeft].Visible)
                                        {
                                            passed = true;
                                        }
                                    }
                                }
                            }
                        }
                        else if (document.Paragraphs[sideIndex].Range.Words[15].Borders[Word.WdBorderType.wdBorderTop].Visible)
                        {
                            // Any other version: words 15 to 17 carry a top border and words 14
                            // and 18 do not. Word 15 is tested in the else-if condition itself.
                            if (document.Paragraphs[sideIndex].Range.Words[16].Borders[Word.WdBorderType.wdBorderTop].Visible)
                            {
                                if (document.Paragraphs[sideIndex].Range.Words[17].Borders[Word.WdBorderType.wdBorderTop].Visible)
                                {
                                    if (!document.Paragraphs[sideIndex].Range.Words[14].Borders[Word.WdBorderType.wdBorderTop].Visible)
                                    {
                                        if (!document.Paragraphs[sideIndex].Range.Words[18].Borders[Word.WdBorderType.wdBorderTop].Visible)
                                        {
                                            passed = true;
                                        }
                                    }
                                }
                            }
                        }
                        // One point and 1662 when the version's word-border pattern matched. A
                        // version outside the first two branches uses the last pattern.
                        if (passed)
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(1662, true, false);
                        }
                        else
                        {
                            message += MaintenanceRunner.FailMessage(1662, false, false, -1);
                        }
                    }
                    else
                    {
                        // Wrong position or word count fails all three ids of this block.
                        message += MaintenanceRunner.FailMessage(1663, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1661, false, false, -1);
                        message += MaintenanceRunner.FailMessage(1662, false, false, -1);
                    }
                }
                else
                {
                    // Fewer than twelve paragraphs gives the same three failures.
                    message += MaintenanceRunner.FailMessage(1663, false, false, -1);
                    message += MaintenanceRunner.FailMessage(1661, false, false, -1);
                    message += MaintenanceRunner.FailMessage(1662, false, false, -1);
                }
            }
            else
            {
                // Reached only when the submission could not be opened. message is still empty
                // here, score is 0, and FinalizeErrors receives the shared flags by ref.
                message = MaintenanceRunner.FinalizeErrors(message, ref MaintenanceRunner.SharedFlags);
            }
            // The opened path is built from a different string than the submission file, with the
            // same optional trailing part as the first OpenDocument call. The result is not used.
            bool reopened = OpenDocument(ref MissingArgs.ActiveDocument, StateHolder.DatabasePath + StringTable.Decode(1500512) + MaintenanceRunner.Choose(UseAlternateWorkbookA || HideComments || (IncludeNotes || CompactOutput), StringTable.Decode(367282), ""));
            // A locked override zeroes whatever was scored, including on the failure path, and
            // also blocks the full-marks path below.
            if (MissingArgs.Overrides.Locked)
            {
                score = 0;
            }
            // Outside these session kinds, the raw or zeroed score is returned with no report,
            // print or session cleanup.
            if (StateHolder.SessionKind == StringTable.Decode(175247) || StateHolder.IsBatch)
            {
                // An empty message means no check appended failure text. The score is then
                // replaced by the maximum stored for the current result entry, not the raw count.
                if (message == "" && !MissingArgs.Overrides.Locked)
                {
                    MaintenanceRunner.CloseOfficeSessions();
                    // Entries is indexed by StateHolder.ResultIndex, not by questionIndex.
                    score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    // Reports the score string followed by the empty message. If Report returns
                    // false, the method returns 0 even though full marks were computed.
                    if (ResultReporter.Report(questionIndex, score, score.ToString() + message))
                    {
                        return score;
                    }
                    return 0;
                }
                // With failures, the message is finalized and printed with the raw score.
                // PrintDocument takes the Word application and document as ref object values,
                // hence the two locals.
                message = MaintenanceRunner.FinalizeErrors(message, ref MaintenanceRunner.SharedFlags);
                object application = MissingArgs.WordApplication;
                object activeDocument = MissingArgs.ActiveDocument;
                MaintenanceRunner.PrintDocument(ref application, ref activeDocument, message, score, true, true);
                // On this path sessions are closed after printing; on the full-marks path they are
                // closed before reporting.
                MaintenanceRunner.CloseOfficeSessions();
                return score;
            }
            return score;
        }
    }
}
