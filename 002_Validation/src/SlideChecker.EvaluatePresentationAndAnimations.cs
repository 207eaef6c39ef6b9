/*
 * Grades PowerPoint tasks by reading the presentations held in SlideColorizer.FirstPresentation
 * and SlideColorizer.SecondPresentation. It compares slide counts, slide names, shape types, text
 * and animation settings against strings returned by StringTable.Decode. StateHolder.TaskMode
 * chooses between a two-presentation check and a save-for-web check, and StateHolder.AccessVersion
 * chooses which slide and which expected strings apply. Each method builds a score, derives a
 * check string from it, and passes both with the task number to ResultReporter.Report. A method
 * returns 1 only when that call returns true; with no open presentation, or after an early failed
 * check, it returns 0 without reporting.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Net.Http;
using System.Security.Cryptography;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

namespace Validation
{
    partial class SlideChecker
    {
        /// <summary>
        /// Scores whether a slide with two placeholder shapes carries the expected texts. The slide
        /// is looked up in whichever presentation fits the slide counts the current mode expects.
        /// The return value tells whether ResultReporter.Report accepted the result, not the score
        /// itself.
        /// </summary>
        public static Int32 EvaluatePresentation (Int32 taskNumber)
        {
            // Never exceeds 1, because in each mode the slide-count and version tests let at most
            // one incrementing branch run.
            Int32 score = 0;
            // Holds the MsoShapeType of the second shape once both shapes pass the placeholder
            // test, and stays 0 otherwise; it feeds the check string.
            Int32 shapeType = 0;
            // Set to 1 only when a slide-name or content test passes in the save-for-web branch; a
            // 0 there ends the method early.
            Int32 slideNamesMatch = 0;

            // With no presentation open nothing is checked or reported, and the method returns 0.
            if (SlideColorizer.PowerPointApp.Presentations.Count > 0)
            {
                // Mode 10000 expects two presentations, one with 2 slides and one with 12, in
                // either order; every other mode takes the save-for-web branch.
                if (StateHolder.TaskMode == 10000)
                {
                    // If either reference is null this mode scores nothing, but a score of 0 is
                    // still reported below.
                    if (SlideColorizer.FirstPresentation != null && SlideColorizer.SecondPresentation != null)
                    {
                        // Here the 2-slide presentation is FirstPresentation. Slide and shape
                        // indexes in the PowerPoint object model start at 1, so Slides[2] is its
                        // last slide.
                        if (SlideColorizer.FirstPresentation.Slides.Count == 2)
                        {
                            if (SlideColorizer.SecondPresentation.Slides.Count == 12)
                            {
                                // For this AccessVersion the checked texts sit on slide 1; the
                                // other versions read slide 2 and use different expected strings.
                                if (StateHolder.AccessVersion ==
                                    StringTable.Decode(17179))
                                {
                                    // Both shapes must be placeholders, or the empty branch leaves
                                    // score and shapeType at 0. The code assumes the slide has at
                                    // least two shapes.
                                    if ((MsoShapeType)SlideColorizer.FirstPresentation.Slides[1].Shapes[1].Type !=
                                        MsoShapeType.msoPlaceholder ||
                                        (MsoShapeType)SlideColorizer.FirstPresentation.Slides[1].Shapes[2].Type !=
                                        MsoShapeType.msoPlaceholder)
                                    {
                                    }
                                    else
                                    {
                                        // msoPlaceholder has the value 14, so from here the check
                                        // string is 28 on a text mismatch and 32 (14 + 14 + 4 × 1)
                                        // on a match.
                                        shapeType = (Int32)SlideColorizer.FirstPresentation.Slides[1].Shapes[2].Type;

                                        // Both texts must match exactly, including case and
                                        // surrounding spaces.
                                        if (SlideColorizer.FirstPresentation.Slides[1].Shapes[1].TextFrame.TextRange.Text.ToString() ==
                                        StringTable.Decode(1038018) &&
                                        SlideColorizer.FirstPresentation.Slides[1].Shapes[2].TextFrame.TextRange.Text.ToString() ==
                                        StringTable.Decode(1171818)) //this is the title
                                        {
                                            score++;
                                        }
                                    }
                                }

                                else if (StateHolder.AccessVersion ==
                                         StringTable.Decode(1986))
                                {
                                    // Same placeholder test, but on slide 2, the last slide of the
                                    // 2-slide presentation.
                                    if ((MsoShapeType)SlideColorizer.FirstPresentation.Slides[2].Shapes[1].Type !=
                                        MsoShapeType.msoPlaceholder ||
                                        (MsoShapeType)SlideColorizer.FirstPresentation.Slides[2].Shapes[2].Type !=
                                        MsoShapeType.msoPlaceholder)
                                    {
                                    }
                                    else
                                    {
                                        shapeType = (Int32)SlideColorizer.FirstPresentation.Slides[2].Shapes[2].Type;

                                        // Exact comparison against this version's expected
                                        // strings.
                                        if (SlideColorizer.FirstPresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString() ==
                                        StringTable.Decode(1037997) &&
                                        SlideColorizer.FirstPresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString() ==
                                        StringTable.Decode(1038037)) //this is the title
                                        {
                                            score++;
                                        }
                                    }

                                }
                                else
                                {
                                    // Any other AccessVersion also reads slide 2, but compares the
                                    // second shape's text loosely below.
                                    if ((MsoShapeType)SlideColorizer.FirstPresentation.Slides[2].Shapes[1].Type !=
                                        MsoShapeType.msoPlaceholder ||
                                        (MsoShapeType)SlideColorizer.FirstPresentation.Slides[2].Shapes[2].Type !=
                                        MsoShapeType.msoPlaceholder)
                                    {
                                    }
                                    else
                                    {
                                        shapeType = (Int32)SlideColorizer.FirstPresentation.Slides[2].Shapes[2].Type;

                                        // The first shape must match exactly; the second is
                                        // trimmed and lower-cased on both sides under the current
                                        // culture, so text such as "  Title " equals "title".
                                        if (SlideColorizer.FirstPresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString() ==
                                        StringTable.Decode(1037997) &&
                                        SlideColorizer.FirstPresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString().Trim().ToLower() ==
                                        StringTable.Decode(1171767).Trim().ToLower()) //this is the title
                                        {
                                            score++;
                                        }
                                    }

                                }
                            }

                        }


                        //Notes Verify
                        if (SlideColorizer.FirstPresentation.Slides.Count == 12)
                        {
                            // Mirror of the block above with the presentations swapped, so
                            // SecondPresentation is now the 2-slide one. FirstPresentation cannot
                            // have both 2 and 12 slides, so at most one of the two blocks runs.
                            if (SlideColorizer.SecondPresentation.Slides.Count == 2)
                            {
                                // Slide 1 of the 2-slide presentation must begin with two
                                // placeholders for every AccessVersion, including those that then
                                // score slide 2.
                                if ((MsoShapeType)SlideColorizer.SecondPresentation.Slides[1].Shapes[1].Type ==
                                MsoShapeType.msoPlaceholder)
                                {
                                    if ((MsoShapeType)SlideColorizer.SecondPresentation.Slides[1].Shapes[2].Type ==
                                    MsoShapeType.msoPlaceholder)
                                    {
                                        if (StateHolder.AccessVersion ==
                                            StringTable.Decode(17179))
                                        {
                                            if ((MsoShapeType)SlideColorizer.SecondPresentation.Slides[1].Shapes[1].Type ==
                                                        MsoShapeType.msoPlaceholder)
                                            {
                                                if ((MsoShapeType)SlideColorizer.SecondPresentation.Slides[1].Shapes[2].Type ==
                                                    MsoShapeType.msoPlaceholder)
                                                {
                                                    shapeType = (Int32)SlideColorizer.SecondPresentation.Slides[1].Shapes[2].Type;
                                                    // Uses the same exact strings as this version's
                                                    // check on the first presentation.
                                                    if (SlideColorizer.SecondPresentation.Slides[1].Shapes[1].TextFrame.TextRange.Text.ToString() ==
                                                       StringTable.Decode(1038018) &&
                                                       SlideColorizer.SecondPresentation.Slides[1].Shapes[2].TextFrame.TextRange.Text.ToString() ==
                                                       StringTable.Decode(1171818)) //this is the title
                                                    {
                                                        score++;
                                                        // After a match shapeType is 14 and score 1, so the
                                                        // check string reads 32.
                                                        shapeType = 14; //non shape text object
                                                    }
                                                }
                                            }
                                        }
                                        else if (StateHolder.AccessVersion ==
                                            StringTable.Decode(1986))
                                        {
                                            // For this version slide 2 must also begin with two
                                            // placeholders before its texts are compared.
                                            if ((MsoShapeType)SlideColorizer.SecondPresentation.Slides[2].Shapes[1].Type ==
                                                        MsoShapeType.msoPlaceholder)
                                            {
                                                if ((MsoShapeType)SlideColorizer.SecondPresentation.Slides[2].Shapes[2].Type ==
                                                    MsoShapeType.msoPlaceholder)
                                                {
                                                    shapeType = (Int32)SlideColorizer.SecondPresentation.Slides[2].Shapes[2].Type;
                                                    // Exact match on both shapes for this version.
                                                    if (SlideColorizer.SecondPresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString() ==
                                                       StringTable.Decode(1037997) &&
                                                       SlideColorizer.SecondPresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString() ==
                                                       StringTable.Decode(1038037)) //this is the title
                                                    {
                                                        score++;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Default version: slide 2 placeholders, then the
                                            // loose comparison of the second shape.
                                            if ((MsoShapeType)SlideColorizer.SecondPresentation.Slides[2].Shapes[1].Type ==
                                                        MsoShapeType.msoPlaceholder)
                                            {
                                                if ((MsoShapeType)SlideColorizer.SecondPresentation.Slides[2].Shapes[2].Type ==
                                                    MsoShapeType.msoPlaceholder)
                                                {
                                                    shapeType = (Int32)SlideColorizer.SecondPresentation.Slides[2].Shapes[2].Type;
                                                    // Only the second shape is trimmed and lower-cased;
                                                    // the first must match exactly.
                                                    if (SlideColorizer.SecondPresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString() ==
                                                       StringTable.Decode(1037997) &&
                                                       SlideColorizer.SecondPresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString().Trim().ToLower() ==
                                                       StringTable.Decode(1171767).Trim().ToLower()) //this is the title
                                                    {
                                                        score++;
                                                        // As in the first version's branch, a match leaves
                                                        // the check string at 32.
                                                        shapeType = 14; //non shape text object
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
                else //save for web options
                {
                    // Only FirstPresentation must exist here; SecondPresentation is null-checked
                    // before use, and without it the method reports score 0.
                    if (SlideColorizer.FirstPresentation != null)
                    {
                        slideNamesMatch = 0;
                        // For this version the first presentation must have 12 slides, with slides
                        // 2 and 3 named as one of two accepted pairs.
                        if (StateHolder.AccessVersion == 
                            StringTable.Decode(17179))
                        {
                            if (SlideColorizer.FirstPresentation.Slides.Count == 12)
                            {
                                // Names are compared exactly; either this pair or the alternate
                                // pair below sets the flag.
                                if (SlideColorizer.FirstPresentation.Slides[2].Name ==
                               StringTable.Decode(1171873) && //first slide name
                               SlideColorizer.FirstPresentation.Slides[3].Name ==
                               StringTable.Decode(1171888)) //second slide name
                                {
                                    slideNamesMatch = 1;
                                }
                                else if (SlideColorizer.FirstPresentation.Slides[2].Name ==
                                 StringTable.Decode(1171901) && //first slide name
                                    SlideColorizer.FirstPresentation.Slides[3].Name ==
                                    StringTable.Decode(1171914)) //second slide name
                                {
                                    slideNamesMatch = 1;
                                }
                            }

                            // A failed name test returns 0 at once, so ResultReporter.Report is
                            // never called, unlike a failed text check, which reports score 0.
                            if (slideNamesMatch == 0)
                            {
                                return 0;
                            }

                            // The second presentation must have exactly 2 slides, and its slide 2
                            // exactly 2 shapes.
                            if (SlideColorizer.SecondPresentation != null &&
                                SlideColorizer.SecondPresentation.Slides.Count == 2)
                            {
                                if (SlideColorizer.SecondPresentation.Slides[2].Shapes.Count == 2)
                                {
                                    if ((MsoShapeType)SlideColorizer.SecondPresentation.Slides[2].Shapes[1].Type ==
                                        MsoShapeType.msoPlaceholder)
                                    {
                                        if ((MsoShapeType)SlideColorizer.SecondPresentation.Slides[2].Shapes[2].Type ==
                                            MsoShapeType.msoPlaceholder)
                                        {
                                            shapeType = (Int32)SlideColorizer.SecondPresentation.Slides[2].Shapes[2].Type;
                                            // Exact match on both texts, using the same keys this
                                            // version uses in the two-presentation mode.
                                            if (SlideColorizer.SecondPresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString() ==
                                               StringTable.Decode(1038018) &&
                                               SlideColorizer.SecondPresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString() ==
                                               StringTable.Decode(1171818)) //this is the title
                                            {
                                                score++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Other versions check a name pair first; mode 10001 then offers a
                            // second way to pass, based on slide contents.
                            if (SlideColorizer.FirstPresentation.Slides.Count == 12)
                            {//this is for pre 8.8 saved for web author options----------------------------------------------
                                // Exact names on slides 2 and 3 of a 12-slide first presentation.
                                if (SlideColorizer.FirstPresentation.Slides[2].Name ==
                               StringTable.Decode(1162698) && //first slide name
                            SlideColorizer.FirstPresentation.Slides[3].Name ==
                               StringTable.Decode(1162716)) //second slide name
                                {
                                    slideNamesMatch = 1;
                                }
                            }

                            // Fixed at 2 on both paths. It is both the slide read in the second
                            // presentation and the slide count that presentation must have, so the
                            // checked slide is always its last.
                            Int32 slideIndex = 2;

                            //this is for post 8.8 saved for web author options----------------------------------------------
                            if (StateHolder.TaskMode == 10001)
                            {
                                // This content test assumes the first presentation has at least
                                // three slides and that slide 3 has at least one shape.
                                if (SlideColorizer.FirstPresentation.Slides[2].Shapes.Count == 1)
                                {
                                    // Contains is an ordinal, case-sensitive substring test, so
                                    // text around the expected string still passes.
                                    if (SlideColorizer.FirstPresentation.Slides[3].Shapes[1].TextFrame.TextRange.Text.Contains(
                                        StringTable.Decode(1171927)))
                                    {
                                        slideNamesMatch = 1;
                                        slideIndex = 2;
                                    }
                                }
                            }
                            // Neither the name test nor the mode 10001 content test passed, so 0
                            // is returned without reporting.
                            if (slideNamesMatch == 0)
                            {
                                return 0;
                            }

                            if (SlideColorizer.SecondPresentation != null &&
                                SlideColorizer.SecondPresentation.Slides.Count == slideIndex)
                            {

                                // Two or three shapes are accepted; only the first two are
                                // inspected.
                                if (SlideColorizer.SecondPresentation.Slides[slideIndex].Shapes.Count == 2 ||
                                    SlideColorizer.SecondPresentation.Slides[slideIndex].Shapes.Count == 3)
                                {
                                    if ((MsoShapeType)SlideColorizer.SecondPresentation.Slides[slideIndex].Shapes[1].Type ==
                                        MsoShapeType.msoPlaceholder)
                                    {
                                        if ((MsoShapeType)SlideColorizer.SecondPresentation.Slides[slideIndex].Shapes[2].Type ==
                                            MsoShapeType.msoPlaceholder)
                                        {
                                            // Set before the text tests, so correct placeholders
                                            // with wrong texts still report 2 × 14 = 28.
                                            shapeType = (Int32)SlideColorizer.SecondPresentation.Slides[slideIndex].Shapes[2].Type;
                                            // The first shape passes if it contains one expected
                                            // string or equals another exactly.
                                            if (SlideColorizer.SecondPresentation.Slides[slideIndex].Shapes[1].TextFrame.TextRange.Text.ToString().Contains(
                                                 StringTable.Decode(178340)) ||
                                                 SlideColorizer.SecondPresentation.Slides[slideIndex].Shapes[1].TextFrame.TextRange.Text.ToString() ==
                                               StringTable.Decode(1171752))
                                            {
                                                // The second shape passes on an exact match or on
                                                // the trimmed, lower-cased comparison.
                                                if (SlideColorizer.SecondPresentation.Slides[slideIndex].Shapes[2].TextFrame.TextRange.Text.ToString() ==
                                                   StringTable.Decode(1038037) || 
                                                   SlideColorizer.SecondPresentation.Slides[slideIndex].Shapes[2].TextFrame.TextRange.Text.ToString().Trim().ToLower() ==
                                                   StringTable.Decode(1171767).Trim().ToLower())//this is the title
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
                }//save for web options condition test

                //comman code is below this, String comparison process is common all the versions

                if (ResultReporter.Report(taskNumber, score,
                    ((shapeType) + (shapeType) + (score) +
                    (score) + (score) + (score)).ToString().Trim()))
                {
                    // The check string passed to Report above is 2 × shapeType + 4 × score as
                    // text. For example, shapeType 14 with score 1 gives "32", and no placeholder
                    // with no score gives "0".
                    return 1;
                }
            }

            // Reached when no presentation is open or when Report returns false.
            return 0;
        }

        /// <summary>
        /// Checks the entry animation of shape 2 on slide 1 of the first presentation and reports a
        /// score of 0 or 1.
        /// </summary>
        public static Int32 EvaluateAnimations (Int32 taskNumber)
        {
            // Becomes 1 only if every animation test below passes.
            Int32 score = 0;
            String separator = "";

            // With no open presentation, 0 is returned without reporting.
            if (SlideColorizer.PowerPointApp.Presentations.Count > 0)
            {
                if (SlideColorizer.FirstPresentation != null)
                {
                    // Used only to join two copies of the score in the check string.
                    separator = StringTable.Decode(1156328);
                    // Fly-from-bottom and cut are both accepted entry effects. Slide 1 must have
                    // at least two shapes.
                    if ((PpEntryEffect)SlideColorizer.FirstPresentation.Slides[1].Shapes[2].AnimationSettings.EntryEffect == PpEntryEffect.ppEffectFlyFromBottom
                        || (PpEntryEffect)SlideColorizer.FirstPresentation.Slides[1].Shapes[2].AnimationSettings.EntryEffect == PpEntryEffect.ppEffectCut)
                    {
                        // The animation must advance on a click rather than after a timed delay.
                        if ((PpAdvanceMode)SlideColorizer.FirstPresentation.Slides[1].Shapes[2].AnimationSettings.AdvanceMode == PpAdvanceMode.ppAdvanceOnClick)
                        {
                            // The cast to Int32 drops any fraction, so an AdvanceTime of 0.5 also
                            // becomes 0 and passes.
                            if ((Int32)SlideColorizer.FirstPresentation.Slides[1].Shapes[2].AnimationSettings.AdvanceTime == 0)
                            {
                                // In mode 10001 neither the Animate flag nor the text level below
                                // is required.
                                if (SlideColorizer.FirstPresentation.Slides[1].Shapes[2].AnimationSettings.Animate == Microsoft.Office.Core.MsoTriState.msoTrue ||
                                    StateHolder.TaskMode == 10001)
                                {
                                    // Outside mode 10001, text must be animated by first-level
                                    // paragraphs.
                                    if (SlideColorizer.FirstPresentation.Slides[1].Shapes[2].AnimationSettings.TextLevelEffect == PpTextLevelEffect.ppAnimateByFirstLevel ||
                                        StateHolder.TaskMode == 10001)
                                    {
                                        score++;
                                    }
                                }
                            }
                        }
                    }

                    // The check string is the score, the decoded separator, then the score again,
                    // trimmed; with score 1 it is "1", the separator, then "1".
                    if (ResultReporter.Report(taskNumber, score,
                    (((score).ToString()) + (separator) + (score).ToString()).ToString().Trim()))
                    {
                        // Returned only when Report accepts the result.
                        return 1;
                    }
                }
            }

            // Reached when no presentation is open, when FirstPresentation is null, or when Report
            // returns false.
            return 0;
        }
    }
}
