/*
 * Scores the presentation open in the PowerPoint instance held by SlideColorizer. It awards at
 * most one point when the slide count, the first slide's name and shape count, and the names and
 * text of the first two shapes on slides 2 and 3 all match expected strings from StringTable. When
 * SlideChecker.isModeA is set, hand-written nested checks branch on StateHolder.AccessVersion.
 * Otherwise a per-version table of expected values drives one shared chain of checks. In both
 * cases the score and a shape name go to ResultReporter, whose answer decides the return value.
 */
namespace Validation {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using PowerPoint = Microsoft.Office.Interop.PowerPoint;

    
    internal partial class SlideChecker {
        /// <summary>
        /// Returns 1 only when a presentation is open and ResultReporter.Report accepts the result.
        /// It returns 0 when no presentation is available, without reporting, and also when the
        /// report is rejected.
        /// </summary>
        public static int ValidateThreeSlideDeck(int questionId) {
            // Stays 0 or becomes 1. Each branch increments it at most once, and only at the
            // innermost check.
            int score = 0;
            // Holds the name that goes into the report string. It stays empty unless the checks
            // reach slide 3's second shape, so a deck that fails earlier reports only the score.
            string lastShapeName = "";
            // Guards every later access to ActivePresentation. With zero open presentations the
            // method skips the report and returns 0.
            if (((PowerPoint._Application)SlideColorizer.PowerPointApp).Presentations.Count > 0) {
                if (SlideColorizer.ActivePresentation != null) {
                    // Mode A uses the explicit nested checks below. Any other mode uses the
                    // expectedByMode table in the else branch.
                    if (SlideChecker.isModeA) {
                        // The deck must have exactly three slides. PowerPoint collections are
                        // 1-based, so Slides[1] to Slides[3] are the first to third slides.
                        if (((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides.Count == 3) {
                            // The first slide is matched by its Name property, not by the text of
                            // its contents. After this it must hold exactly four shapes.
                            if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[1]).Name.ToString() == StringTable.Decode(1163670)) {
                                if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[1]).Shapes.Count == 4) {
                                    // The version equal to Decode(1986) follows this branch. Every
                                    // other version takes the else-if path, which accepts a
                                    // different fourth text line and a normalized fallback.
                                    if (StateHolder.AccessVersion == StringTable.Decode(1986)) {
                                        // Requiring at least two shapes keeps the Shapes[1] and
                                        // Shapes[2] lookups below within range.
                                        if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[2]).Shapes.Count >= 2) {
                                            if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[2]).Shapes[1].Name.ToString() == StringTable.Decode(1025394)) {
                                                if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[2]).Shapes[2].Name.ToString() == StringTable.Decode(1156328)) {
                                                    // Slide 2's second shape must match exactly,
                                                    // including line breaks. It is either six decoded
                                                    // lines joined with Environment.NewLine, or one
                                                    // alternative decoded string. No trimming or case
                                                    // folding is applied here.
                                                    if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[2]).Shapes[2].TextFrame.TextRange.Text.ToString() == System.String.Concat(new string[]{StringTable.Decode(178340), System.Environment.NewLine, StringTable.Decode(286309), System.Environment.NewLine, StringTable.Decode(80688), System.Environment.NewLine, StringTable.Decode(1166193), System.Environment.NewLine, StringTable.Decode(421434), System.Environment.NewLine, StringTable.Decode(421469)}) || ((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[2]).Shapes[2].TextFrame.TextRange.Text.ToString() == StringTable.Decode(1176752)) {
                                                        if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes.Count >= 2) {
                                                            if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes[1].Name.ToString() == StringTable.Decode(1025394)) {
                                                                if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes[2].Name.ToString() == StringTable.Decode(1176879)) {
                                                                    // Records the matched shape name before the text
                                                                    // check. A deck with the right shapes but wrong text
                                                                    // still reports this name, with a score of 0.
                                                                    lastShapeName = ((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes[2].Name.ToString();
                                                                    // In this version the slide 3 text must equal the
                                                                    // expected string exactly, with case and whitespace
                                                                    // significant.
                                                                    if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes[1].TextFrame.TextRange.Text.ToString() == StringTable.Decode(1047633)) {
                                                                        score++;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    } else if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[2]).Shapes.Count >= 2) {
                                        // Same slide 2 shape-name checks as the branch above. The
                                        // accepted text differs, and a third, normalized
                                        // alternative follows in the else-if.
                                        if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[2]).Shapes[1].Name.ToString() == StringTable.Decode(1025394)) {
                                            if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[2]).Shapes[2].Name.ToString() == StringTable.Decode(1156328)) {
                                                // The exact multi-line form differs from the branch
                                                // above only in its fourth line. A second
                                                // single-string alternative is also accepted.
                                                if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[2]).Shapes[2].TextFrame.TextRange.Text.ToString() == System.String.Concat(new string[]{StringTable.Decode(178340), System.Environment.NewLine, StringTable.Decode(286309), System.Environment.NewLine, StringTable.Decode(80688), System.Environment.NewLine, StringTable.Decode(421535), System.Environment.NewLine, StringTable.Decode(421434), System.Environment.NewLine, StringTable.Decode(421469)}) || ((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[2]).Shapes[2].TextFrame.TextRange.Text.ToString() == StringTable.Decode(1176902)) {
                                                    // The && chain short-circuits left to right, so the
                                                    // shape count is confirmed before Shapes[1] and
                                                    // Shapes[2] are read.
                                                    if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes.Count >= 2 && ((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes[1].Name.ToString() == StringTable.Decode(1025394) && ((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes[2].Name.ToString() == StringTable.Decode(1176879)) {
                                                        lastShapeName = ((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes[2].Name.ToString();
                                                        // This is looser than the Decode(1986) branch. The
                                                        // shape text is lower-cased and only has to contain
                                                        // the expected fragment.
                                                        if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes[1].TextFrame.TextRange.Text.ToString().ToLower().Contains(StringTable.Decode(432113))) {
                                                            score++;
                                                        }
                                                    }
                                                } else if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[2]).Shapes[2].TextFrame.TextRange.Text.ToString().Replace(StringTable.Decode(204112), "").Replace(StringTable.Decode(204115), "").Trim().Equals(StringTable.Decode(1177029))) {
                                                    // Reached when neither exact form matched but the
                                                    // text equals the expected string after removing two
                                                    // decoded substrings and trimming. In this case
                                                    // slide 3 is expected to hold differently named
                                                    // shapes.
                                                    if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes.Count >= 2) {
                                                        if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes[1].Name.ToString() == StringTable.Decode(1163774)) {
                                                            if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes[2].Name.ToString() == StringTable.Decode(1177150)) {
                                                                lastShapeName = ((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes[2].Name.ToString();
                                                                // This test is an exact, case-sensitive equality
                                                                // check.
                                                                if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes[1].TextFrame.TextRange.Text.ToString().Equals(StringTable.Decode(1177193))) {
                                                                    // Overwrites the recorded name with the same value
                                                                    // the other branches report. The reported string
                                                                    // then matches theirs whenever this path scores.
                                                                    lastShapeName = StringTable.Decode(1176879);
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
                    } else {
                        // Maps each version to an 11-element array. The indexes are 0 slide 1
                        // name, 1 slide 1 shape count, 2 slide 2 minimum shapes, 3 and 4 the
                        // allowed names for slide 2 shapes 1 and 2, 5 normalized slide 2 text, 6
                        // slide 3 minimum shapes, 7 and 8 slide 3 shape names, 9 lower-case text
                        // fragment, and 10 slide count.
                        Dictionary<string, object[]> expectedByMode = new Dictionary<string, object[]>();
                        // This entry doubles as the fallback. Later checks also accept its slide 2
                        // text, compared case-insensitively, and its slide 3 shape names, whatever
                        // the current version is.
                        expectedByMode.Add(StringTable.Decode(1986), new object[]{StringTable.Decode(1163670), 4, 2, new string[]{StringTable.Decode(1025394)}, new string[]{StringTable.Decode(1156328)}, StringTable.Decode(1177242), 2, StringTable.Decode(1025394), StringTable.Decode(1176879), StringTable.Decode(1047633).ToLower(), 3});
                        expectedByMode.Add(StringTable.Decode(36425), new object[]{StringTable.Decode(1163670), 4, 2, new string[]{StringTable.Decode(1025394)}, new string[]{StringTable.Decode(1156328)}, StringTable.Decode(1177355), 2, StringTable.Decode(1163774), StringTable.Decode(1177150), StringTable.Decode(1177470).ToLower(), 3});
                        expectedByMode.Add(StringTable.Decode(2416), new object[]{StringTable.Decode(1163670), 4, 2, new string[]{StringTable.Decode(1025394)}, new string[]{StringTable.Decode(1156328)}, StringTable.Decode(1177355), 2, StringTable.Decode(1163774), StringTable.Decode(1177150), StringTable.Decode(1177470).ToLower(), 3});
                        // This version allows three names for each of slide 2's first two shapes.
                        // It also requires at least six shapes on slide 3 instead of two.
                        expectedByMode.Add(StringTable.Decode(17179), new object[]{StringTable.Decode(1163670), 4, 2, new string[]{StringTable.Decode(1177499), StringTable.Decode(1163774), StringTable.Decode(1177522)}, new string[]{StringTable.Decode(1162124), StringTable.Decode(1164206), StringTable.Decode(1177537)}, StringTable.Decode(1177562), 6, StringTable.Decode(1177522), StringTable.Decode(724807), StringTable.Decode(115618), 3});
                        // The indexer throws KeyNotFoundException if AccessVersion is not one of
                        // the four keys added above. Index 10 is 3 in every entry.
                        if (((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides.Count == (int)expectedByMode[StateHolder.AccessVersion][10]) {
                            // The slide variable is reassigned to slides 2 and 3 as the checks
                            // advance. Each shape check reads the current slide.
                            PowerPoint.Slide slide = ((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[1];
                            if (((PowerPoint._Slide)slide).Name.ToString() == expectedByMode[StateHolder.AccessVersion][0].ToString()) {
                                if (((PowerPoint._Slide)slide).Shapes.Count == (int)expectedByMode[StateHolder.AccessVersion][1]) {
                                    slide = ((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[2];
                                    // The minimum of 2 comes from index 2 and makes Shapes[1] and
                                    // Shapes[2] readable.
                                    if (((PowerPoint._Slide)slide).Shapes.Count >= (int)expectedByMode[StateHolder.AccessVersion][2]) {
                                        // Array.Contains comes from System.Linq. A shape name
                                        // passes if it equals any entry in the version's
                                        // allowed-name array.
                                        if ((expectedByMode[StateHolder.AccessVersion][3] as string[]).Contains(((PowerPoint._Slide)slide).Shapes[1].Name.ToString())) {
                                            if ((expectedByMode[StateHolder.AccessVersion][4] as string[]).Contains(((PowerPoint._Slide)slide).Shapes[2].Name.ToString())) {
                                                // Both sides remove the same three decoded
                                                // substrings before comparing. The first test
                                                // compares the trimmed result with the version's
                                                // text, case-sensitively. The second lower-cases it
                                                // and compares with the Decode(1986) entry's text,
                                                // also lower-cased.
                                                if (((PowerPoint._Slide)slide).Shapes[2].TextFrame.TextRange.Text.ToString().Replace(StringTable.Decode(204112), "").Replace(StringTable.Decode(204115), "").Replace(StringTable.Decode(20656), "").Trim().Equals(expectedByMode[StateHolder.AccessVersion][5].ToString()) || ((PowerPoint._Slide)slide).Shapes[2].TextFrame.TextRange.Text.ToString().Replace(StringTable.Decode(204112), "").Replace(StringTable.Decode(204115), "").Replace(StringTable.Decode(20656), "").ToLower().Trim().Equals(expectedByMode[StringTable.Decode(1986)][5].ToString().ToLower())) {
                                                    slide = ((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3];
                                                    if (((PowerPoint._Slide)((PowerPoint._Presentation)SlideColorizer.ActivePresentation).Slides[3]).Shapes.Count >= (int)expectedByMode[StateHolder.AccessVersion][6]) {
                                                        // Accepts either the current version's expected name
                                                        // or the fallback entry's name for slide 3's first
                                                        // shape. The same rule applies to the second shape
                                                        // below.
                                                        if (((PowerPoint._Slide)slide).Shapes[1].Name.ToString() == expectedByMode[StateHolder.AccessVersion][7].ToString() || ((PowerPoint._Slide)slide).Shapes[1].Name.ToString() == expectedByMode[StringTable.Decode(1986)][7].ToString()) {
                                                            if (((PowerPoint._Slide)slide).Shapes[2].Name.ToString() == expectedByMode[StateHolder.AccessVersion][8].ToString() || ((PowerPoint._Slide)slide).Shapes[2].Name.ToString() == expectedByMode[StringTable.Decode(1986)][8].ToString()) {
                                                                // Set to a fixed decoded name rather than the actual
                                                                // shape name. Any deck that gets this far reports
                                                                // the same name whichever accepted shape name it
                                                                // used.
                                                                lastShapeName = StringTable.Decode(1176879);
                                                                // The text is lower-cased and index 9 was
                                                                // lower-cased when the table was built, so this
                                                                // substring match ignores case.
                                                                if (((PowerPoint._Slide)slide).Shapes[1].TextFrame.TextRange.Text.ToLower().ToString().Contains(expectedByMode[StateHolder.AccessVersion][9].ToString())) {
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
                    // Runs in both modes, even with a score of 0. The detail string is the score,
                    // the name, the score and the name again, trimmed. For example, a score of 1
                    // with name "N" gives "1N1N", and a score of 0 with an empty name gives "00".
                    if (ResultReporter.Report(questionId, score, (score.ToString() + lastShapeName + score.ToString() + lastShapeName).ToString().Trim())) {
                        return 1;
                    }
                }
            }
            // Reached when no presentation is open, ActivePresentation is null, or
            // ResultReporter.Report returned false.
            return 0;
        }
    }
}
