/*
 * Grades the second slide of an open PowerPoint presentation, reached through static handles on
 * SlideColorizer, and sends the outcome to ResultReporter. Grading reads shared state from
 * StateHolder (AccessVersion and ChartType), the check flags on SlideChecker, and expected texts
 * fetched from StringTable by number. Slide counts decide which presentation is inspected:
 * PowerPointPresentation when it has two slides, otherwise PowerPointPresentationCheck, but only
 * when ChartType equals the fallback constant. Score and shape count are worked out first and then
 * reported together in one call.
 */
namespace Validation
{
    using System;
    using Microsoft.Office.Interop.PowerPoint;

    internal partial class SlideChecker {
        /// <summary>
        /// Grades slide 2 of the candidate's presentation and reports the result. score becomes 1
        /// only when both placeholders carry the expected title and button texts. shapeCount holds the
        /// shape count. Returns 1 when the reporter accepts the result, otherwise 0.
        /// </summary>
        public static int CountMatchingSlides(int TestID)
        {
            // Compared with StateHolder.ChartType to decide whether the second presentation handle
            // may be graded when the first does not have exactly two slides.
            const int FallbackChartType = 10000;
            // Both counters stay 0 when no slide-count or shape-count case matches, so the
            // reporter then receives "0".
            int score = 0;
            int shapeCount = 0;
            // Nothing is reported and 0 is returned when no presentation is open or the check
            // handle is null, so both handles must be set before this runs.
            if (SlideColorizer.PowerPointApp.Presentations.Count > 0 && SlideColorizer.PowerPointPresentationCheck != null) {
                // PowerPoint collections are 1-based, so Slides[2] and Shapes[1] below are the
                // second slide and its first shape.
                if (SlideColorizer.PowerPointPresentation.Slides.Count == 2)
                {
                    // Two shapes are accepted for every version; a third shape is allowed only
                    // when AccessVersion matches neither of the two decoded values, the same
                    // values that decide the shapeCount bump below.
                    if (SlideColorizer.PowerPointPresentation.Slides[2].Shapes.Count == 2 || (SlideColorizer.PowerPointPresentation.Slides[2].Shapes.Count == 3 && StateHolder.AccessVersion != StringTable.Decode(1986) && StateHolder.AccessVersion != StringTable.Decode(17179)))
                    {
                        shapeCount = SlideColorizer.PowerPointPresentation.Slides[2].Shapes.Count;
                        // If any check flag is set and the version is not one of the two named
                        // ones, shapeCount counts one more than the shapes actually on the slide.
                        if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                        {
                            if (StateHolder.AccessVersion != StringTable.Decode(1986) && StateHolder.AccessVersion != StringTable.Decode(17179))
                            {
                                shapeCount++;
                            }
                        }
                        // The placeholder type tests come first, so the && chain stops before
                        // TextFrame is read from a shape that is not a placeholder. Shape 1 passes
                        // if its text contains either of two expected strings, compared
                        // case-sensitively. Shape 2 passes on an exact match for the first named
                        // version, or on a trimmed, lower-cased match with one string for any
                        // version, or with another string for the second named version.
                        if (SlideColorizer.PowerPointPresentation.Slides[2].Shapes[1].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                            && SlideColorizer.PowerPointPresentation.Slides[2].Shapes[2].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                            && (SlideColorizer.PowerPointPresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(178340)) || SlideColorizer.PowerPointPresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(1171752)))
                            && ((SlideColorizer.PowerPointPresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString() == StringTable.Decode(1038037) && StateHolder.AccessVersion == StringTable.Decode(1986))
                            || (SlideColorizer.PowerPointPresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString().Trim().ToLower() == StringTable.Decode(1171767).Trim().ToLower() ||
                            (SlideColorizer.PowerPointPresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString().Trim().ToLower() == StringTable.Decode(1171818).Trim().ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))))
                        {
                            // score can reach at most 1, because only one branch of the
                            // slide-count checks runs and each raises it once.
                            score++;
                        }
                    }
                }
                else if (StateHolder.ChartType == FallbackChartType)
                {
                    // This branch is reached only when the candidate does not have two slides, and
                    // here the check presentation is graded instead. Unlike the first branch, a
                    // third shape is accepted whatever the version.
                    if (SlideColorizer.PowerPointPresentationCheck.Slides.Count == 2 && SlideColorizer.PowerPointPresentation.Slides.Count == 13 && (SlideColorizer.PowerPointPresentationCheck.Slides[2].Shapes.Count == 2 || SlideColorizer.PowerPointPresentationCheck.Slides[2].Shapes.Count == 3))
                    {
                        // The counting and text rules mirror the first branch but read
                        // PowerPointPresentationCheck.
                        shapeCount = SlideColorizer.PowerPointPresentationCheck.Slides[2].Shapes.Count;
                        if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                        {
                            if (StateHolder.AccessVersion != StringTable.Decode(1986) && StateHolder.AccessVersion != StringTable.Decode(17179))
                            {
                                shapeCount++;
                            }
                        }
                        if (SlideColorizer.PowerPointPresentationCheck.Slides[2].Shapes[1].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                        && SlideColorizer.PowerPointPresentationCheck.Slides[2].Shapes[2].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                        && (SlideColorizer.PowerPointPresentationCheck.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(178340)) || SlideColorizer.PowerPointPresentationCheck.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(1171752)))
                        && ((SlideColorizer.PowerPointPresentationCheck.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString() == StringTable.Decode(1038037) && StateHolder.AccessVersion == StringTable.Decode(1986))
                        || (SlideColorizer.PowerPointPresentationCheck.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString().Trim().ToLower() == StringTable.Decode(1171767).Trim().ToLower() ||
                        (SlideColorizer.PowerPointPresentationCheck.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString().Trim().ToLower() == StringTable.Decode(1171818).Trim().ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))))
                        {
                            // Reporting still happens when this stays 0, so a slide with an
                            // accepted shape count but the wrong text reports 4*shapeCount, e.g.
                            // "8" for two shapes and no bump.
                            score++;
                        }
                    }
                    else if (SlideColorizer.PowerPointPresentationCheck.Slides.Count == 13 && SlideColorizer.PowerPointPresentation.Slides.Count == 2 && (SlideColorizer.PowerPointPresentation.Slides[2].Shapes.Count == 2 || SlideColorizer.PowerPointPresentation.Slides[2].Shapes.Count == 3))
                    {
                        shapeCount = SlideColorizer.PowerPointPresentation.Slides[2].Shapes.Count;
                        if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                        {
                            if (StateHolder.AccessVersion != StringTable.Decode(1986) && StateHolder.AccessVersion != StringTable.Decode(17179))
                            {
                                shapeCount++;
                            }
                        }
                        if (SlideColorizer.PowerPointPresentation.Slides[2].Shapes[1].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                        && SlideColorizer.PowerPointPresentation.Slides[2].Shapes[2].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder
                        && (SlideColorizer.PowerPointPresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(178340)) || SlideColorizer.PowerPointPresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(1171752)))
                        && ((SlideColorizer.PowerPointPresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString() == StringTable.Decode(1038037) && StateHolder.AccessVersion == StringTable.Decode(1986))
                        || (SlideColorizer.PowerPointPresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString().Trim().ToLower() == StringTable.Decode(1171767).Trim().ToLower() ||
                        (SlideColorizer.PowerPointPresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString().Trim().ToLower() == StringTable.Decode(1171818).Trim().ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))))
                        {
                            score++;
                        }
                    }
                }
                // The reported string is 2*score + 4*shapeCount. For example, score = 1 and shapeCount = 3 give
                // "14". The method returns 1 only when the reporter accepts it.
                if (ResultReporter.Report(TestID, score, (score + shapeCount + shapeCount + shapeCount + shapeCount + score).ToString().Trim()))
                {
                    // Example: two shapes, no check flag set and matching texts give score 1 and
                    // shapeCount 2, which produce the string "10".
                    return 1;
                }
            }
            // This is also reached when Report returns false, so the return value does not tell a
            // rejected report apart from a missing presentation.
            return 0;
        }
    }
}
