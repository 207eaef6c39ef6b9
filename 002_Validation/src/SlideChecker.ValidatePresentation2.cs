/*
 * Grades a PowerPoint presentation by opening it from the database folder, walking its first five
 * slides, its slide master and its designs, and raising a score for each requirement met. Each
 * requirement has a number: a pass goes to MaintenanceRunner.MarkPassed and usually adds a point,
 * and a miss appends the text from MaintenanceRunner.FailMessage to a running failures string. The
 * presentation is shared through the static SlideColorizer.FirstPresentation field, which is saved
 * and cleared before the file under test is opened into it. At the end another file is opened into
 * the same field. Four flags (ShadowCheckEnabled, SlideCheckEnabled, ShapeCheckEnabled,
 * ExportCheckEnabled) change the file suffix, which shapes are collected and which answers are
 * accepted. The final score and failures decide whether the result is reported directly or a
 * failure document is printed.
 */
using System;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace Validation
{
    internal partial class SlideChecker
    {
        /// <summary>
        /// Returns the score for question questionIndex; the index itself is used only when the
        /// result is reported in the batch path at the end. Every check reads the live COM object
        /// model, so the result depends on the file found on disk at call time. The method has
        /// effects beyond its return value: it saves and closes presentations, may write a copy and
        /// a registry value, may start PowerPoint and Excel, and calls CloseOfficeSessions on every
        /// path that reaches its end.
        /// </summary>
        public static int ValidatePresentation2(int questionIndex)
        {
            // Running point total. Most passes add one point, some add more. It is reset to 0 on
            // cancellation and replaced by the entry's MaxScore when a batch run has no failures.
            int score = 0;
            int i = 0;
            int n = 0;
            // Collects FailMessage text for every missed requirement. An empty string at the end
            // is what lets the batch path report the full score.
            string failures = "";
            string text = "";
            // Chooses which slide section runs: 0 runs all of them, and 1 to 5 would run only the
            // matching slide. It starts at 0 and this method never assigns it again, so every
            // guarded section runs.
            int part = 0;
            double width = 0.0;
            double height = 0.0;
            // Allowed distance in points for the first slide 2 picture size test. A dimension
            // passes only when it lies strictly within 0.2 of its target.
            double tolerance = 0.2;
            PowerPoint.Shape targetShape = null;
            // Collected shapes are stored from index 1 so they line up with PowerPoint's 1-based
            // collections, and slot 0 stays null. Each collection pass below starts again from a
            // one-slot array, so after n matches the last index is n, and UpperBound(shapes) is
            // compared with the count a requirement expects.
            PowerPoint.Shape[] shapes = new PowerPoint.Shape[1];
            bool found = false;
            score = 0;
            failures = "";
            text = "";
            try
            {
                // Saves whatever presentation the shared field still holds before the field is
                // dropped. If the field is null or the save throws, the empty catch swallows it
                // and grading goes on.
                SlideColorizer.FirstPresentation.Save();
            }
            catch
            {
            }

            // Clearing the shared field makes the null tests below a reliable sign of whether any
            // open attempt succeeded.
            SlideColorizer.FirstPresentation = null;
            string fileName = "";
            string altFileName = "";
            // AccessVersion picks the pair of file names to look for. If it matches neither value,
            // both names stay empty and the paths built below have nothing between the two decoded
            // fragments.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                fileName = StringTable.Decode(1179244);
                altFileName = StringTable.Decode(1182649);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                fileName = StringTable.Decode(1179259);
                altFileName = StringTable.Decode(1182664);
            }

            // First attempt: the primary name, the Decode(260509) fragment and a suffix from
            // Choose, which is Decode(367282) when any of the four flags is set and empty
            // otherwise. The shared field is passed by reference and is tested for null afterwards
            // to decide whether the fallbacks run.
            bool opened = OpenPresentation(
                ref SlideColorizer.FirstPresentation,
                StateHolder.DatabasePath + StringTable.Decode(756431) + fileName + StringTable.Decode(260509) +
                MaintenanceRunner.Choose(
                    ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled,
                    StringTable.Decode(367282), ""));
            // Second attempt, only when the first left the field null and only if the file exists:
            // the alternate name with the Decode(260509) fragment. The flag suffix is not added on
            // this path.
            if (SlideColorizer.FirstPresentation == null)
            {
                if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(756431) + altFileName + StringTable.Decode(260509)))
                {
                    // The application reference is cleared first, so the null test that follows
                    // always holds and LaunchPowerPointByProgId is called before
                    // Presentations.Open uses SlideColorizer.PowerPointApp.
                    SlideColorizer.PowerPointApp = null;
                    if (SlideColorizer.PowerPointApp == null)
                    {
                        SlideColorizer.LaunchPowerPointByProgId();
                    }

                    // The three MsoTriState arguments follow PowerPoint's Presentations.Open order
                    // of ReadOnly, Untitled and WithWindow: not read-only, not untitled, with a
                    // window. No catch surrounds this call in this method.
                    SlideColorizer.FirstPresentation =
                        SlideColorizer.PowerPointApp.Presentations.Open(
                            StateHolder.DatabasePath + StringTable.Decode(756431) + altFileName +
                            StringTable.Decode(260509),
                            MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
                }
            }

            // Third attempt, again only while the field is null and only if the file exists: the
            // primary name with the other fragment, Decode(260433), and no flag suffix.
            if (SlideColorizer.FirstPresentation == null)
            {
                if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(756431) + fileName + StringTable.Decode(260433)))
                {
                    SlideColorizer.PowerPointApp = null;
                    if (SlideColorizer.PowerPointApp == null)
                    {
                        SlideColorizer.LaunchPowerPointByProgId();
                    }

                    SlideColorizer.FirstPresentation =
                        SlideColorizer.PowerPointApp.Presentations.Open(
                            StateHolder.DatabasePath + StringTable.Decode(756431) + fileName +
                            StringTable.Decode(260433),
                            MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
                }
            }

            // Everything up to the matching else runs only if one of the three attempts produced a
            // presentation. Otherwise requirement 2510 fails and none of the slide requirements
            // gets a message.
            if (SlideColorizer.FirstPresentation != null)
            {
                // Writes a copy under the database folder before any check runs. The picture
                // checks later reset sizes in the live presentation, and those changes come after
                // this copy is made.
                SlideColorizer.FirstPresentation.SaveCopyAs(
                    StateHolder.DatabasePath + StringTable.Decode(1179278),
                    PowerPoint.PpSaveAsFileType.ppSaveAsDefault,
                    MsoTriState.msoTriStateMixed);
                // Opening the file is requirement 2510. It is marked here but adds nothing to the
                // score.
                MaintenanceRunner.MarkPassed(2510, true, false);
                if (part == 0)
                {
                    // Requirement 1089 wants exactly five slides. Four or six both fail it, and
                    // the per-slide sections below still run for whichever of the first five
                    // slides exist.
                    if (SlideColorizer.FirstPresentation.Slides.Count == 5)
                    {
                        MaintenanceRunner.MarkPassed(1089, true, false);
                        score++;
                    }
                    else
                    {
                        failures += MaintenanceRunner.FailMessage(1089, false, false, -1);
                    }
                }

                // Slide 1 section. It sits inside one try whose catch is empty, so a COM exception
                // at any step drops the rest of the slide 1 checks with neither a pass nor a
                // failure message for them.
                if (part == 0 || part == 1)
                {
                    if (SlideColorizer.FirstPresentation.Slides.Count >= 1)
                    {
                        try
                        {
                            bool shapeFound = FindShape(ref SlideColorizer.FirstPresentation, ref targetShape,
                                StringTable.Decode(1182683));
                            // Requirement 1090 passes for any background fore colour whose RGB
                            // value is not 16777215. Which other colour is used does not matter.
                            if (SlideColorizer.FirstPresentation.Slides[1].Background.Fill.ForeColor.RGB != 16777215)
                            {
                                MaintenanceRunner.MarkPassed(1090, true, false);
                                score++;
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1090, false, false, -1);
                            }

                            // The shape count settles two requirements together. Exactly one shape
                            // marks 1094 and 1095; more than one marks 1095 and fails 1094; none
                            // marks 1094 and fails 1095. The name, text and animation checks run
                            // only in the one-shape case.
                            if (SlideColorizer.FirstPresentation.Slides[1].Shapes.Count == 1)
                            {
                                MaintenanceRunner.MarkPassed(1094, true, true);
                                MaintenanceRunner.MarkPassed(1095, true, true);
                                score++;
                                // The shape name is lowercased and compared with two accepted
                                // names, each lowercased as well, so a name that differs only in
                                // case still passes 1091.
                                text = DynamicCallSites.GetShapeName(
                                    SlideColorizer.FirstPresentation.Slides[1].Shapes[1]).ToLower();
                                if (text == StringTable.Decode(335929).ToLower() ||
                                    text == StringTable.Decode(1182692).ToLower())
                                {
                                    MaintenanceRunner.MarkPassed(1091, true, false);
                                    score++;
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1091, false, false, -1);
                                }

                                // Text is read only when the shape reports a text frame. Otherwise
                                // 1092 fails without any read of the text.
                                if (SlideColorizer.FirstPresentation.Slides[1].Shapes[1].HasTextFrame == MsoTriState.msoTrue)
                                {
                                    text = MaintenanceRunner.CleanText(
                                        SlideColorizer.FirstPresentation.Slides[1].Shapes[1].TextFrame.TextRange.Text
                                            .ToString(), false);
                                    // After CleanText, every space is removed and the comparison
                                    // is in lower case, so "Ab Cd" and "abcd" count as the same
                                    // answer. The expected string depends on AccessVersion, and
                                    // with any other version 1092 always fails.
                                    text = MaintenanceRunner.Replace(text,
                                        MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                    if ((StateHolder.AccessVersion == StringTable.Decode(1986) &&
                                         text.ToLower() == StringTable.Decode(1182715).ToLower()) ||
                                        (StateHolder.AccessVersion == StringTable.Decode(36425) &&
                                         text.ToLower() == StringTable.Decode(1182732).ToLower()))
                                    {
                                        MaintenanceRunner.MarkPassed(1092, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1092, false, false, -1);
                                    }
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1092, false, false, -1);
                                }

                                // AnimationEffectName maps the raw PpEntryEffect value, cast to
                                // int, to a name, which is lowercased before the comparison.
                                text = AnimationEffectName(
                                        (int)SlideColorizer.FirstPresentation.Slides[1].Shapes[1].AnimationSettings.EntryEffect)
                                    .ToLower();
                                if (text == StringTable.Decode(1182745).ToLower() ||
                                    text == StringTable.Decode(1182778).ToLower() ||
                                    text == StringTable.Decode(1182745).ToLower())
                                {
                                    MaintenanceRunner.MarkPassed(1093, true, false);
                                    score++;
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1093, false, false, -1);
                                }
                            }
                            else if (SlideColorizer.FirstPresentation.Slides[1].Shapes.Count > 1)
                            {
                                MaintenanceRunner.MarkPassed(1095, true, true);
                                failures += MaintenanceRunner.FailMessage(1094, false, false, -1);
                            }
                            else
                            {
                                MaintenanceRunner.MarkPassed(1094, true, true);
                                failures += MaintenanceRunner.FailMessage(1095, false, false, -1);
                            }

                            // Transition requirement 1096 is a negative test: it passes for any
                            // effect name other than the two listed.
                            text = AnimationEffectName(
                                    (int)SlideColorizer.FirstPresentation.Slides[1].SlideShowTransition.EntryEffect)
                                .ToLower();
                            if (text != StringTable.Decode(1182795).ToLower() &&
                                text != StringTable.Decode(1182824))
                            {
                                MaintenanceRunner.MarkPassed(1096, true, false);
                                score++;
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1096, false, false, -1);
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Slide 2 section, again inside a try with an empty catch. Unlike slide 1, the two
                // background tests have catches of their own, so an exception in either still
                // records a failure for 1097 or 1098.
                try
                {
                    if (part == 0 || part == 2)
                    {
                        // At least two slides are needed. With fewer, none of 1097 to 1108 gets a
                        // message.
                        if (SlideColorizer.FirstPresentation.Slides.Count >= 2)
                        {
                            try
                            {
                                // 1097 wants a two-colour gradient background and 1098 a vertical
                                // gradient style. Each is read in its own try, so an error on one
                                // does not block the other.
                                if (SlideColorizer.FirstPresentation.Slides[2].Background.Fill.GradientColorType ==
                                    MsoGradientColorType.msoGradientTwoColors)
                                {
                                    MaintenanceRunner.MarkPassed(1097, true, false);
                                    score++;
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1097, false, false, -1);
                                }
                            }
                            catch
                            {
                                failures += MaintenanceRunner.FailMessage(1097, false, false, -1);
                            }

                            try
                            {
                                if (SlideColorizer.FirstPresentation.Slides[2].Background.Fill.GradientStyle ==
                                    MsoGradientStyle.msoGradientVertical)
                                {
                                    MaintenanceRunner.MarkPassed(1098, true, false);
                                    score++;
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1098, false, false, -1);
                                }
                            }
                            catch
                            {
                                failures += MaintenanceRunner.FailMessage(1098, false, false, -1);
                            }

                            shapes = new PowerPoint.Shape[1];
                            // How text-effect shapes are found depends on the flags. With any flag
                            // set, a shape qualifies if its TextEffect text is present and not
                            // empty and it is neither a placeholder nor a text box, and shapes
                            // that throw on TextEffect are skipped by the per-shape catch. With no
                            // flag, only shapes whose Type is msoTextEffect qualify.
                            if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                            {
                                n = 0;
                                for (i = 1; i <= SlideColorizer.FirstPresentation.Slides[2].Shapes.Count; i++)
                                {
                                    try
                                    {
                                        PowerPoint.Shape shape = SlideColorizer.FirstPresentation.Slides[2].Shapes[i];
                                        if (shape.TextEffect.Text != null)
                                        {
                                            if (shape.TextEffect.Text.ToString() != "")
                                            {
                                                if (shape.Type != MsoShapeType.msoPlaceholder)
                                                {
                                                    if (shape.Type != MsoShapeType.msoTextBox)
                                                    {
                                                        n++;
                                                        Array.Resize(ref shapes, n + 1);
                                                        shapes[n] = shape;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                                // Exactly two qualifying shapes pass 1104 and open 1100 to 1103.
                                // One or three fail 1104, and those four get no message.
                                if (MaintenanceRunner.UpperBound(shapes) == 2)
                                {
                                    MaintenanceRunner.MarkPassed(1104, true, true);
                                    score++;
                                    // Sorting by the Decode(26632) key decides which shape is slot
                                    // 1 and which is slot 2. Slot 1 is compared with the
                                    // Decode(1182851) text and slot 2 with the Decode(1182878)
                                    // text, so each shape's expected text depends on that order.
                                    SortShapes(ref shapes, StringTable.Decode(26632), false);
                                    // Text is normalised as elsewhere: CleanText, then every space
                                    // removed, then a lower-case comparison.
                                    text = MaintenanceRunner.CleanText(shapes[1].TextEffect.Text.ToString(), false);
                                    text = MaintenanceRunner.Replace(text,
                                        MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                    if (text.ToLower() == StringTable.Decode(1182851).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1100, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1100, false, false, -1);
                                    }

                                    text = MaintenanceRunner.CleanText(shapes[2].TextEffect.Text.ToString(), false);
                                    text = MaintenanceRunner.Replace(text,
                                        MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                    if (text.ToLower() == StringTable.Decode(1182878).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1101, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1101, false, false, -1);
                                    }

                                    // In flag mode, three effect names are accepted for each of
                                    // the two shapes. The branch without flags accepts a different
                                    // pair.
                                    text = AnimationEffectName((int)shapes[1].AnimationSettings.EntryEffect).ToLower();
                                    if (text == StringTable.Decode(1182895).ToLower() ||
                                        text == StringTable.Decode(1182778) ||
                                        text == StringTable.Decode(1182980))
                                    {
                                        MaintenanceRunner.MarkPassed(1102, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1102, false, false, -1);
                                    }

                                    text = AnimationEffectName((int)shapes[2].AnimationSettings.EntryEffect).ToLower();
                                    if (text == StringTable.Decode(1182895).ToLower() ||
                                        text == StringTable.Decode(1182778) ||
                                        text == StringTable.Decode(1182980))
                                    {
                                        MaintenanceRunner.MarkPassed(1103, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1103, false, false, -1);
                                    }
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1104, false, false, -1);
                                }
                            }
                            else
                            {
                                // Branch with no flag set: shapes are collected by Type alone and
                                // there is no try per shape, so an exception while reading a type
                                // ends the whole slide 2 section through the outer catch.
                                n = 0;
                                for (i = 1; i <= SlideColorizer.FirstPresentation.Slides[2].Shapes.Count; i++)
                                {
                                    if (SlideColorizer.FirstPresentation.Slides[2].Shapes[i].Type ==
                                        MsoShapeType.msoTextEffect)
                                    {
                                        n++;
                                        Array.Resize(ref shapes, n + 1);
                                        shapes[n] = SlideColorizer.FirstPresentation.Slides[2].Shapes[i];
                                    }
                                }

                                if (MaintenanceRunner.UpperBound(shapes) == 2)
                                {
                                    MaintenanceRunner.MarkPassed(1104, true, false);
                                    score++;
                                    SortShapes(ref shapes, StringTable.Decode(26632), false);
                                    // Here the shape's AlternativeText is used as its text, with
                                    // the same CleanText and space removal as the flag branch.
                                    text = MaintenanceRunner.CleanText(shapes[1].AlternativeText.ToString(), false);
                                    text = MaintenanceRunner.Replace(text,
                                        MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                    if (text.ToLower() == StringTable.Decode(1182851).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1100, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1100, false, false, -1);
                                    }

                                    text = MaintenanceRunner.CleanText(shapes[2].AlternativeText.ToString(), false);
                                    text = MaintenanceRunner.Replace(text,
                                        MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                    if (text.ToLower() == StringTable.Decode(1182878).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1101, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1101, false, false, -1);
                                    }

                                    // The accepted names here are Decode(1182895) and
                                    // Decode(1183005), which differs from the flag branch.
                                    text = AnimationEffectName((int)shapes[1].AnimationSettings.EntryEffect).ToLower();
                                    if (text == StringTable.Decode(1182895).ToLower() ||
                                        text == StringTable.Decode(1183005).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1102, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1102, false, false, -1);
                                    }

                                    text = AnimationEffectName((int)shapes[2].AnimationSettings.EntryEffect).ToLower();
                                    if (text == StringTable.Decode(1182895).ToLower() ||
                                        text == StringTable.Decode(1183005).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1103, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1103, false, false, -1);
                                    }
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1104, false, false, -1);
                                }
                            }

                            // Pictures are collected by Type for 1108. Exactly two are required;
                            // any other count fails 1108 and leaves 1105 to 1107 without messages.
                            shapes = new PowerPoint.Shape[1];
                            n = 0;
                            for (i = 1; i <= SlideColorizer.FirstPresentation.Slides[2].Shapes.Count; i++)
                            {
                                if (SlideColorizer.FirstPresentation.Slides[2].Shapes[i].Type ==
                                    MsoShapeType.msoPicture)
                                {
                                    n++;
                                    Array.Resize(ref shapes, n + 1);
                                    shapes[n] = SlideColorizer.FirstPresentation.Slides[2].Shapes[i];
                                }
                            }

                            if (MaintenanceRunner.UpperBound(shapes) == 2)
                            {
                                MaintenanceRunner.MarkPassed(1108, true, false);
                                score++;
                                // After sorting by the Decode(26632) key, slot 1 gets the loose
                                // size test with many accepted pairs and slot 2 gets a single
                                // pair.
                                SortShapes(ref shapes, StringTable.Decode(26632), false);
                                width = shapes[1].Width;
                                height = shapes[1].Height;
                                tolerance = 0.2;
                                // Slot 1 passes 1105 when its width and height are both within 0.2
                                // of one of eleven pairs: 123 by 123, 124 by 124, 125 by each of
                                // 121 to 125, and each of 121 to 124 by 125. For example, 125.1 by
                                // 121.9 is 0.1 off both parts of 125 by 122 and passes, while 124
                                // by 121 matches no pair and fails.
                                if ((Math.Abs(width - 123) < tolerance && Math.Abs(height - 123) < tolerance) ||
                                    (Math.Abs(width - 124) < tolerance && Math.Abs(height - 124) < tolerance) ||
                                    (Math.Abs(width - 125) < tolerance && Math.Abs(height - 121) < tolerance) ||
                                    (Math.Abs(width - 125) < tolerance && Math.Abs(height - 122) < tolerance) ||
                                    (Math.Abs(width - 125) < tolerance && Math.Abs(height - 123) < tolerance) ||
                                    (Math.Abs(width - 125) < tolerance && Math.Abs(height - 124) < tolerance) ||
                                    (Math.Abs(width - 121) < tolerance && Math.Abs(height - 125) < tolerance) ||
                                    (Math.Abs(width - 122) < tolerance && Math.Abs(height - 125) < tolerance) ||
                                    (Math.Abs(width - 123) < tolerance && Math.Abs(height - 125) < tolerance) ||
                                    (Math.Abs(width - 124) < tolerance && Math.Abs(height - 125) < tolerance) ||
                                    (Math.Abs(width - 125) < tolerance && Math.Abs(height - 125) < tolerance))
                                {
                                    MaintenanceRunner.MarkPassed(1105, true, false);
                                    score++;
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1105, false, false, -1);
                                }

                                // Slot 2 must be within 0.2 of 124 wide and 123 high. So 124.15 by
                                // 123.1 passes, and 124.3 fails on width alone.
                                if (Math.Abs(shapes[2].Width - 124f) < 0.2f && Math.Abs(shapes[2].Height - 123f) < 0.2f)
                                {
                                    MaintenanceRunner.MarkPassed(1106, true, false);
                                    score++;
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1106, false, false, -1);
                                }

                                // There are seven ways to pass 1107: six exact names, or any name
                                // that contains the Decode(1183246) text.
                                text = AnimationEffectName((int)shapes[2].AnimationSettings.EntryEffect).ToLower();
                                if (text == StringTable.Decode(1183058).ToLower() ||
                                    text == StringTable.Decode(1183093).ToLower() ||
                                    text == StringTable.Decode(1183150).ToLower() ||
                                    text == StringTable.Decode(1183167).ToLower() ||
                                    text == StringTable.Decode(1183200).ToLower() ||
                                    text == StringTable.Decode(1183233).ToLower() ||
                                    text.Contains(StringTable.Decode(1183246).ToLower()))
                                {
                                    MaintenanceRunner.MarkPassed(1107, true, false);
                                    score++;
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1107, false, false, -1);
                                }
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1108, false, false, -1);
                            }
                        }
                    }
                }
                catch
                {
                }

                // Slide 3 section. It needs at least three slides, and any exception ends the
                // slide 3 checks through the empty outer catch.
                try
                {
                    if (part == 0 || part == 3)
                    {
                        if (SlideColorizer.FirstPresentation.Slides.Count >= 3)
                        {
                            // Same background rule as slide 1, for 1109: any RGB value other than
                            // 16777215 passes.
                            if (SlideColorizer.FirstPresentation.Slides[3].Background.Fill.ForeColor.RGB != 16777215)
                            {
                                MaintenanceRunner.MarkPassed(1109, true, false);
                                score++;
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1109, true, false, -1);
                            }

                            // Transition 1110 uses the same negative test as 1096 on slide 1.
                            text = AnimationEffectName(
                                    (int)SlideColorizer.FirstPresentation.Slides[3].SlideShowTransition.EntryEffect)
                                .ToLower();
                            if (text != StringTable.Decode(1182795).ToLower() &&
                                text != StringTable.Decode(1182824))
                            {
                                MaintenanceRunner.MarkPassed(1110, true, false);
                                score++;
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1110, false, false, -1);
                            }

                            // Shapes are collected by name here, matching either of two names with
                            // both sides lowercased.
                            shapes = new PowerPoint.Shape[1];
                            n = 0;
                            for (i = 1; i <= SlideColorizer.FirstPresentation.Slides[3].Shapes.Count; i++)
                            {
                                text = DynamicCallSites.GetShapeName(
                                    SlideColorizer.FirstPresentation.Slides[3].Shapes[i]).ToLower();
                                if (text == StringTable.Decode(118506).ToLower() ||
                                    text == StringTable.Decode(118546).ToLower())
                                {
                                    n++;
                                    Array.Resize(ref shapes, n + 1);
                                    shapes[n] = SlideColorizer.FirstPresentation.Slides[3].Shapes[i];
                                }
                            }

                            // The count logic mirrors slide 1. One match marks 1113 and 1114 and
                            // runs the position and animation checks; none passes 1114 and fails
                            // 1113; more than one passes 1113 and fails 1114.
                            if (MaintenanceRunner.UpperBound(shapes) == 1)
                            {
                                MaintenanceRunner.MarkPassed(1113, true, true);
                                MaintenanceRunner.MarkPassed(1114, true, true);
                                score++;
                                // The position window is loose: left within 100 of 312.375 and top
                                // within 100 of 108. A left of 250 is 62.375 off and passes, and a
                                // top of 210 is 102 off and fails.
                                if (Math.Abs(shapes[1].Left - 312.375f) < 100f && Math.Abs(shapes[1].Top - 108f) < 100f)
                                {
                                    MaintenanceRunner.MarkPassed(1111, true, false);
                                    score++;
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1111, false, false, -1);
                                }

                                // Decode(1183295) and Decode(1183167) are the two effect names
                                // accepted for the titles, pictures and text boxes on slides 3 and
                                // 4.
                                text = AnimationEffectName((int)shapes[1].AnimationSettings.EntryEffect).ToLower();
                                if (text == StringTable.Decode(1183295).ToLower() ||
                                    text == StringTable.Decode(1183167).ToLower())
                                {
                                    MaintenanceRunner.MarkPassed(1112, true, false);
                                    score++;
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1112, false, false, -1);
                                }
                            }
                            else if (MaintenanceRunner.UpperBound(shapes) == 0)
                            {
                                MaintenanceRunner.MarkPassed(1114, true, true);
                                failures += MaintenanceRunner.FailMessage(1113, false, false, -1);
                            }
                            else if (MaintenanceRunner.UpperBound(shapes) > 1)
                            {
                                MaintenanceRunner.MarkPassed(1113, true, true);
                                failures += MaintenanceRunner.FailMessage(1114, false, false, -1);
                            }

                            // Pictures on slide 3 are collected by Type. Unlike slide 2, they are
                            // ordered later by the Decode(26715) key.
                            shapes = new PowerPoint.Shape[1];
                            n = 0;
                            for (i = 1; i <= SlideColorizer.FirstPresentation.Slides[3].Shapes.Count; i++)
                            {
                                if (SlideColorizer.FirstPresentation.Slides[3].Shapes[i].Type ==
                                    MsoShapeType.msoPicture)
                                {
                                    n++;
                                    Array.Resize(ref shapes, n + 1);
                                    shapes[n] = SlideColorizer.FirstPresentation.Slides[3].Shapes[i];
                                }
                            }

                            // Any picture marks 1128. Exactly three also pass 1127 and run 1115 to
                            // 1126. One, two or four pictures fail 1127 and leave 1115 to 1126
                            // without messages.
                            if (MaintenanceRunner.UpperBound(shapes) > 0)
                            {
                                MaintenanceRunner.MarkPassed(1128, true, true);
                                if (MaintenanceRunner.UpperBound(shapes) == 3)
                                {
                                    MaintenanceRunner.MarkPassed(1127, true, false);
                                    score++;
                                    SortShapes(ref shapes, StringTable.Decode(26715), false);
                                    // The current size of slot 1 is checked first, in wide
                                    // windows: width within 45 of 54.75 and height within 65 of
                                    // 78. For example, 90 by 130 is 35.25 and 52 off and passes.
                                    if (Math.Abs(shapes[1].Width - 54.75f) < 45f && Math.Abs(shapes[1].Height - 78f) < 65f)
                                    {
                                        MaintenanceRunner.MarkPassed(1115, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1115, false, false, -1);
                                    }

                                    // The position test for slot 1 allows 100 either way around
                                    // left 228.375 and top 114.
                                    if (Math.Abs(shapes[1].Left - 228.375f) < 100f && Math.Abs(shapes[1].Top - 114f) < 100f)
                                    {
                                        MaintenanceRunner.MarkPassed(1116, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1116, false, false, -1);
                                    }

                                    // Scaling height and width by 1 relative to the original size
                                    // puts the picture back to its original size in the live
                                    // presentation, so the next test compares that size rather
                                    // than the current one. Errors are swallowed, in which case
                                    // the current size is tested.
                                    try
                                    {
                                        shapes[1].ScaleHeight(1f, MsoTriState.msoCTrue, MsoScaleFrom.msoScaleFromTopLeft);
                                        shapes[1].ScaleWidth(1f, MsoTriState.msoCTrue, MsoScaleFrom.msoScaleFromTopLeft);
                                    }
                                    catch
                                    {
                                    }

                                    // MemoryCleaner.Refresh is called between the reset and the
                                    // reads of Width and Height. The size and position checks
                                    // before the reset must stay above it, because the reset
                                    // changes the values they read.
                                    MemoryCleaner.Refresh();
                                    // After the reset, slot 1 must be within 2 of 150 by 213.875.
                                    if (Math.Abs(shapes[1].Width - 150f) < 2f && Math.Abs(shapes[1].Height - 213.875f) < 2f)
                                    {
                                        MaintenanceRunner.MarkPassed(1117, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1117, false, false, -1);
                                    }

                                    text = AnimationEffectName((int)shapes[1].AnimationSettings.EntryEffect).ToLower();
                                    if (text == StringTable.Decode(1183295).ToLower() ||
                                        text == StringTable.Decode(1183167).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1118, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1118, false, false, -1);
                                    }

                                    // Slot 2 accepts either of two windows of 31 each way: around
                                    // 66.375 by 96, or around 99.1 by 143.26. For example, 80 by
                                    // 110 is 13.625 and 14 off the first pair and passes.
                                    if ((Math.Abs(shapes[2].Width - 66.375f) < 31f && Math.Abs(shapes[2].Height - 96f) < 31f) ||
                                        (Math.Abs(shapes[2].Width - 99.1f) < 31f && Math.Abs(shapes[2].Height - 143.26f) < 31f))
                                    {
                                        MaintenanceRunner.MarkPassed(1119, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1119, false, false, -1);
                                    }

                                    // Slot 2 sits lower than slot 1: the top is expected near 216
                                    // rather than 114, with the same 100 allowance.
                                    if (Math.Abs(shapes[2].Left - 228f) < 100f && Math.Abs(shapes[2].Top - 216f) < 100f)
                                    {
                                        MaintenanceRunner.MarkPassed(1120, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1120, false, false, -1);
                                    }

                                    try
                                    {
                                        shapes[2].ScaleHeight(1f, MsoTriState.msoCTrue, MsoScaleFrom.msoScaleFromTopLeft);
                                        shapes[2].ScaleWidth(1f, MsoTriState.msoCTrue, MsoScaleFrom.msoScaleFromTopLeft);
                                    }
                                    catch
                                    {
                                    }

                                    MemoryCleaner.Refresh();
                                    // After its reset, slot 2 must be within 2 of 75.75 by 109.5.
                                    if (Math.Abs(shapes[2].Width - 75.75f) < 2f && Math.Abs(shapes[2].Height - 109.5f) < 2f)
                                    {
                                        MaintenanceRunner.MarkPassed(1121, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1121, false, false, -1);
                                    }

                                    text = AnimationEffectName((int)shapes[2].AnimationSettings.EntryEffect).ToLower();
                                    if (text == StringTable.Decode(1183295).ToLower() ||
                                        text == StringTable.Decode(1183167).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1122, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1122, false, false, -1);
                                    }

                                    // Slot 3 has the widest windows: 85 around a width of 54 and
                                    // 75 around a height of 49. Any width strictly between -31 and
                                    // 139 passes the width part.
                                    if (Math.Abs(shapes[3].Width - 54f) < 85f && Math.Abs(shapes[3].Height - 49f) < 75f)
                                    {
                                        MaintenanceRunner.MarkPassed(1123, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1123, false, false, -1);
                                    }

                                    // Left may be within 120 of 234.375, which is wider than the
                                    // 100 allowed for the top around 336.
                                    if (Math.Abs(shapes[3].Left - 234.375f) < 120f && Math.Abs(shapes[3].Top - 336f) < 100f)
                                    {
                                        MaintenanceRunner.MarkPassed(1124, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1124, false, false, -1);
                                    }

                                    try
                                    {
                                        shapes[3].ScaleHeight(1f, MsoTriState.msoCTrue, MsoScaleFrom.msoScaleFromTopLeft);
                                        shapes[3].ScaleWidth(1f, MsoTriState.msoCTrue, MsoScaleFrom.msoScaleFromTopLeft);
                                    }
                                    catch
                                    {
                                    }

                                    MemoryCleaner.Refresh();
                                    // After the reset, slot 3 has three windows: two tight ones
                                    // within 2 (54 by 49 and 186.75 by 169.5) and a loose one
                                    // within 40 of 72.98 by 80.5.
                                    if ((Math.Abs(shapes[3].Width - 54f) < 2f && Math.Abs(shapes[3].Height - 49f) < 2f) ||
                                        (Math.Abs(shapes[3].Width - 186.75f) < 2f && Math.Abs(shapes[3].Height - 169.5f) < 2f) ||
                                        (Math.Abs(shapes[3].Width - 72.98f) < 40f && Math.Abs(shapes[3].Height - 80.5f) < 40f))
                                    {
                                        MaintenanceRunner.MarkPassed(1125, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1125, false, false, -1);
                                    }

                                    text = AnimationEffectName((int)shapes[3].AnimationSettings.EntryEffect).ToLower();
                                    if (text == StringTable.Decode(1183295).ToLower() ||
                                        text == StringTable.Decode(1183167).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1126, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1126, false, false, -1);
                                    }
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1127, false, false, -1);
                                }
                            }
                            else
                            {
                                // With no pictures, 1117, 1121 and 1125 are marked passed while
                                // 1128 fails. These marks add nothing to the score.
                                MaintenanceRunner.MarkPassed(1125, true, true);
                                MaintenanceRunner.MarkPassed(1121, true, true);
                                MaintenanceRunner.MarkPassed(1117, true, true);
                                failures += MaintenanceRunner.FailMessage(1128, false, false, -1);
                            }

                            // This collects shapes with a text frame for the three text-box tasks.
                            // The title, by either of its two names, is left out; other text
                            // shapes go into the same array, so the count below includes them.
                            shapes = new PowerPoint.Shape[1];
                            n = 0;
                            for (i = 1; i <= SlideColorizer.FirstPresentation.Slides[3].Shapes.Count; i++)
                            {
                                // Unlike the title search above, the name is compared here without
                                // lowercasing. Only exact-case matches of the two title names are
                                // left out.
                                text = DynamicCallSites.GetShapeName(SlideColorizer.FirstPresentation.Slides[3].Shapes[i]);
                                if (SlideColorizer.FirstPresentation.Slides[3].Shapes[i].HasTextFrame == MsoTriState.msoTrue)
                                {
                                    if (text != StringTable.Decode(118506) && text != StringTable.Decode(118546))
                                    {
                                        n++;
                                        Array.Resize(ref shapes, n + 1);
                                        shapes[n] = SlideColorizer.FirstPresentation.Slides[3].Shapes[i];
                                    }
                                }
                            }

                            // At least three collected shapes pass 1129. The count includes every
                            // collected shape but the title, not only the three expected boxes.
                            if (MaintenanceRunner.UpperBound(shapes) >= 3)
                            {
                                MaintenanceRunner.MarkPassed(1129, true, false);
                                score++;
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1129, false, false, -1);
                            }

                            // Any collected shape marks 1146 and starts matching by text. Each
                            // shape's normalised text is compared with three expected answers, and
                            // two shapes with the same answer text are both checked and both
                            // score.
                            if (MaintenanceRunner.UpperBound(shapes) > 0)
                            {
                                MaintenanceRunner.MarkPassed(1146, true, false);
                                // Sorting by Decode(26715) only changes the order in which shapes
                                // are checked. Each shape is matched by its text, not by its slot.
                                SortShapes(ref shapes, StringTable.Decode(26715), false);
                                bool firstFound = false;
                                bool secondFound = false;
                                bool thirdFound = false;
                                for (i = 1; i <= MaintenanceRunner.UpperBound(shapes); i++)
                                {
                                    text = MaintenanceRunner.Replace(
                                        MaintenanceRunner.CleanText(shapes[i].TextFrame.TextRange.Text.ToString(), false),
                                        MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                    // First answer: 1130 for the text, then 1131 for fill colour,
                                    // 1132 for animation, and the shadow pair 1134 and 1133.
                                    if (text.ToLower() == StringTable.Decode(1183358).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1130, true, false);
                                        score++;
                                        firstFound = true;
                                        if (shapes[i].Fill.ForeColor.RGB != 16777215)
                                        {
                                            MaintenanceRunner.MarkPassed(1131, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1131, false, false, -1);
                                        }

                                        text = AnimationEffectName((int)shapes[i].AnimationSettings.EntryEffect).ToLower();
                                        if (text == StringTable.Decode(1183295).ToLower() ||
                                            text == StringTable.Decode(1183167).ToLower())
                                        {
                                            MaintenanceRunner.MarkPassed(1132, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1132, false, false, -1);
                                        }

                                        // With ShapeCheckEnabled or ExportCheckEnabled set, 1134
                                        // passes even when the shadow is hidden, and 1133 then
                                        // still depends on the shadow colour. The other two
                                        // answers have no such allowance.
                                        if (shapes[i].Shadow.Visible == MsoTriState.msoTrue || ShapeCheckEnabled || ExportCheckEnabled)
                                        {
                                            MaintenanceRunner.MarkPassed(1134, true, false);
                                            score++;
                                            if (shapes[i].Shadow.ForeColor.RGB != 16777215)
                                            {
                                                MaintenanceRunner.MarkPassed(1133, true, false);
                                                score++;
                                            }
                                            else
                                            {
                                                failures += MaintenanceRunner.FailMessage(1133, false, false, -1);
                                            }
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1134, false, false, -1);
                                        }
                                    }
                                    else if (text.ToLower() == StringTable.Decode(1183371).ToLower())
                                    {
                                        // Second answer: the same four steps as the first,
                                        // reported as 1135 to 1139, with the shadow tests
                                        // depending only on Shadow.Visible.
                                        secondFound = true;
                                        MaintenanceRunner.MarkPassed(1135, true, false);
                                        score++;
                                        if (shapes[i].Fill.ForeColor.RGB != 16777215)
                                        {
                                            MaintenanceRunner.MarkPassed(1136, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1136, false, false, -1);
                                        }

                                        text = AnimationEffectName((int)shapes[i].AnimationSettings.EntryEffect).ToLower();
                                        if (text == StringTable.Decode(1183295).ToLower() ||
                                            text == StringTable.Decode(1183167).ToLower())
                                        {
                                            MaintenanceRunner.MarkPassed(1137, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1137, false, false, -1);
                                        }

                                        if (shapes[i].Shadow.Visible == MsoTriState.msoTrue)
                                        {
                                            MaintenanceRunner.MarkPassed(1139, true, false);
                                            score++;
                                            if (shapes[i].Shadow.ForeColor.RGB != 16777215)
                                            {
                                                MaintenanceRunner.MarkPassed(1138, true, false);
                                                score++;
                                            }
                                            else
                                            {
                                                failures += MaintenanceRunner.FailMessage(1138, false, false, -1);
                                            }
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1139, false, false, -1);
                                        }
                                    }
                                    else if ((StateHolder.AccessVersion == StringTable.Decode(1986) &&
                                              text.ToLower() == StringTable.Decode(1183384).ToLower()) ||
                                             (StateHolder.AccessVersion == StringTable.Decode(36425) &&
                                              text.ToLower() == StringTable.Decode(1183405).ToLower()))
                                    {
                                        // The third answer depends on AccessVersion, like the
                                        // slide 1 text. With any other version it cannot match, so
                                        // 1140 to 1144 all fail below.
                                        thirdFound = true;
                                        MaintenanceRunner.MarkPassed(1140, true, false);
                                        score++;
                                        if (shapes[i].Fill.ForeColor.RGB != 16777215)
                                        {
                                            MaintenanceRunner.MarkPassed(1141, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1141, true, false, -1);
                                        }

                                        text = AnimationEffectName((int)shapes[i].AnimationSettings.EntryEffect).ToLower();
                                        if (text == StringTable.Decode(1183295).ToLower() ||
                                            text == StringTable.Decode(1183167).ToLower())
                                        {
                                            MaintenanceRunner.MarkPassed(1142, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1142, false, false, -1);
                                        }

                                        if (shapes[i].Shadow.Visible == MsoTriState.msoTrue)
                                        {
                                            MaintenanceRunner.MarkPassed(1143, true, false);
                                            score++;
                                            if (shapes[i].Shadow.ForeColor.RGB != 16777215)
                                            {
                                                MaintenanceRunner.MarkPassed(1144, true, false);
                                                score++;
                                            }
                                            else
                                            {
                                                failures += MaintenanceRunner.FailMessage(1144, false, false, -1);
                                            }
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1143, false, false, -1);
                                        }
                                    }
                                }

                                // An answer seen in no shape fails all of its requirements at
                                // once. For the first answer that is five messages, including both
                                // shadow requirements.
                                if (!firstFound)
                                {
                                    failures += MaintenanceRunner.FailMessage(1130, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1131, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1132, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1133, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1134, false, false, -1);
                                }

                                if (!secondFound)
                                {
                                    failures += MaintenanceRunner.FailMessage(1135, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1136, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1137, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1138, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1139, false, false, -1);
                                }

                                if (!thirdFound)
                                {
                                    failures += MaintenanceRunner.FailMessage(1140, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1141, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1142, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1143, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1144, false, false, -1);
                                }
                            }
                            else
                            {
                                // If only title-named shapes or no text shapes exist, 1146 fails
                                // and the fifteen per-answer requirements from 1130 to 1144 get no
                                // message.
                                failures += MaintenanceRunner.FailMessage(1146, false, false, -1);
                            }
                        }
                    }
                }
                catch
                {
                }

                // Slide 4 section. It needs at least four slides and follows the slide 3 layout:
                // background, transition, title, three pictures and three text answers.
                try
                {
                    if (part == 0 || part == 4)
                    {
                        if (SlideColorizer.FirstPresentation.Slides.Count >= 4)
                        {
                            if (SlideColorizer.FirstPresentation.Slides[4].Background.Fill.ForeColor.RGB != 16777215)
                            {
                                // A detail is recorded for Decode(175424) with ColorToHex(52479)
                                // in both branches. Only the pass or fail of 1147 depends on the
                                // background RGB value being other than 16777215.
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424),
                                    MaintenanceRunner.ColorToHex(52479, false));
                                MaintenanceRunner.MarkPassed(1147, true, false);
                                score++;
                            }
                            else
                            {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424),
                                    MaintenanceRunner.ColorToHex(52479, false));
                                failures += MaintenanceRunner.FailMessage(1147, true, false, -1);
                            }

                            // Transition 1148 uses the same negative test as the other slides.
                            text = AnimationEffectName(
                                    (int)SlideColorizer.FirstPresentation.Slides[4].SlideShowTransition.EntryEffect)
                                .ToLower();
                            if (text != StringTable.Decode(1182795).ToLower() &&
                                text != StringTable.Decode(1182824))
                            {
                                MaintenanceRunner.MarkPassed(1148, true, false);
                                score++;
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1148, false, false, -1);
                            }

                            shapes = new PowerPoint.Shape[1];
                            n = 0;
                            // The title is found by name, lowercased on both sides, the same way
                            // as on slide 3.
                            for (i = 1; i <= SlideColorizer.FirstPresentation.Slides[4].Shapes.Count; i++)
                            {
                                text = DynamicCallSites.GetShapeName(
                                    SlideColorizer.FirstPresentation.Slides[4].Shapes[i]).ToLower();
                                if (text == StringTable.Decode(118506).ToLower() ||
                                    text == StringTable.Decode(118546).ToLower())
                                {
                                    n++;
                                    Array.Resize(ref shapes, n + 1);
                                    shapes[n] = SlideColorizer.FirstPresentation.Slides[4].Shapes[i];
                                }
                            }

                            // One title marks 1150 and 1151; none passes 1151 and fails 1150; more
                            // than one passes 1150 and fails 1151.
                            if (MaintenanceRunner.UpperBound(shapes) == 1)
                            {
                                MaintenanceRunner.MarkPassed(1150, true, true);
                                MaintenanceRunner.MarkPassed(1151, true, true);
                                score++;
                                // The window here is 300 each way around left 330 and top 84, much
                                // looser than on slide 3. A title at left 50 and top 350 is 280
                                // and 266 off and still passes.
                                if (Math.Abs(shapes[1].Left - 330f) < 300f && Math.Abs(shapes[1].Top - 84f) < 300f)
                                {
                                    MaintenanceRunner.MarkPassed(1149, true, false);
                                    score++;
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1149, false, false, -1);
                                }

                                text = AnimationEffectName((int)shapes[1].AnimationSettings.EntryEffect).ToLower();
                                if (text == StringTable.Decode(1183295).ToLower() ||
                                    text == StringTable.Decode(1183167).ToLower())
                                {
                                    MaintenanceRunner.MarkPassed(1152, true, false);
                                    score++;
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1152, false, false, -1);
                                }
                            }
                            else if (MaintenanceRunner.UpperBound(shapes) == 0)
                            {
                                MaintenanceRunner.MarkPassed(1151, true, true);
                                failures += MaintenanceRunner.FailMessage(1150, false, false, -1);
                            }
                            else if (MaintenanceRunner.UpperBound(shapes) > 1)
                            {
                                MaintenanceRunner.MarkPassed(1150, true, true);
                                failures += MaintenanceRunner.FailMessage(1151, false, false, -1);
                            }

                            shapes = new PowerPoint.Shape[1];
                            n = 0;
                            for (i = 1; i <= SlideColorizer.FirstPresentation.Slides[4].Shapes.Count; i++)
                            {
                                if (SlideColorizer.FirstPresentation.Slides[4].Shapes[i].Type ==
                                    MsoShapeType.msoPicture)
                                {
                                    n++;
                                    Array.Resize(ref shapes, n + 1);
                                    shapes[n] = SlideColorizer.FirstPresentation.Slides[4].Shapes[i];
                                }
                            }

                            // Any picture marks 1166 and runs shadow test 2756, which passes
                            // unless some picture reports Shadow.Visible as msoFalse. The loop
                            // stops at the first such picture.
                            if (MaintenanceRunner.UpperBound(shapes) > 0)
                            {
                                MaintenanceRunner.MarkPassed(1166, true, false);
                                found = true;
                                for (i = 1; i <= MaintenanceRunner.UpperBound(shapes); i++)
                                {
                                    if (shapes[i].Shadow.Visible == MsoTriState.msoFalse)
                                    {
                                        found = false;
                                        break;
                                    }
                                }

                                if (found)
                                {
                                    MaintenanceRunner.MarkPassed(2756, true, false);
                                    score++;
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(2756, false, false, -1);
                                }

                                // Exactly three pictures mark 1165, which adds no point, and run
                                // the per-picture checks. Other counts fail 1165 and leave 1153 to
                                // 1164 and 2760 without messages.
                                if (MaintenanceRunner.UpperBound(shapes) == 3)
                                {
                                    MaintenanceRunner.MarkPassed(1165, true, false);
                                    SortShapes(ref shapes, StringTable.Decode(26715), false);
                                    // The current size of slot 1 must be within 55 of 66.375 by
                                    // 102. For example, 100 by 140 is 33.625 and 38 off and
                                    // passes.
                                    if (Math.Abs(shapes[1].Width - 66.375f) < 55f && Math.Abs(shapes[1].Height - 102f) < 55f)
                                    {
                                        MaintenanceRunner.MarkPassed(1153, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1153, false, false, -1);
                                    }

                                    if (Math.Abs(shapes[1].Left - 240f) < 100f && Math.Abs(shapes[1].Top - 84f) < 100f)
                                    {
                                        MaintenanceRunner.MarkPassed(1154, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1154, false, false, -1);
                                    }

                                    // Unlike slide 3, these resets have no try of their own. An
                                    // exception here ends the rest of the slide 4 checks, text
                                    // boxes included, through the empty outer catch.
                                    shapes[1].ScaleHeight(1f, MsoTriState.msoCTrue, MsoScaleFrom.msoScaleFromTopLeft);
                                    shapes[1].ScaleWidth(1f, MsoTriState.msoCTrue, MsoScaleFrom.msoScaleFromTopLeft);
                                    MemoryCleaner.Refresh();
                                    // After the reset, slot 1 accepts one tight window within 2 of
                                    // 66.375 by 102.125, or one of two loose windows within 100.
                                    if ((Math.Abs(shapes[1].Width - 66.375f) < 2f && Math.Abs(shapes[1].Height - 102.125f) < 2f) ||
                                        (Math.Abs(shapes[1].Width - 189.75f) < 100f && Math.Abs(shapes[1].Height - 291.625f) < 100f) ||
                                        (Math.Abs(shapes[1].Width - 118.14f) < 100f && Math.Abs(shapes[1].Height - 76.9f) < 100f))
                                    {
                                        MaintenanceRunner.MarkPassed(1155, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1155, false, false, -1);
                                    }

                                    text = AnimationEffectName((int)shapes[1].AnimationSettings.EntryEffect).ToLower();
                                    if (text == StringTable.Decode(1183295).ToLower() ||
                                        text == StringTable.Decode(1183167).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1156, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1156, false, false, -1);
                                    }

                                    // Slots 2 and 3 share the 69 by 138 window of 31 each way.
                                    // They differ in expected top: about 198 for slot 2 and about
                                    // 348 for slot 3.
                                    if (Math.Abs(shapes[2].Width - 69f) < 31f && Math.Abs(shapes[2].Height - 138f) < 31f)
                                    {
                                        MaintenanceRunner.MarkPassed(1157, true, false);
                                        score++;
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1157, false, false, -1);
                                    }

                                    if (Math.Abs(shapes[2].Left - 240f) < 100f && Math.Abs(shapes[2].Top - 198f) < 100f)
                                    {
                                        MaintenanceRunner.MarkPassed(1158, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1158, false, false, -1);
                                    }

                                    shapes[2].ScaleHeight(1f, MsoTriState.msoCTrue, MsoScaleFrom.msoScaleFromTopLeft);
                                    shapes[2].ScaleWidth(1f, MsoTriState.msoCTrue, MsoScaleFrom.msoScaleFromTopLeft);
                                    MemoryCleaner.Refresh();
                                    // After the reset, slots 2 and 3 must both be within 2 of
                                    // 112.5 by 224.875. Slot 3 reports this as 2760.
                                    if (Math.Abs(shapes[2].Width - 112.5f) < 2f && Math.Abs(shapes[2].Height - 224.875f) < 2f)
                                    {
                                        MaintenanceRunner.MarkPassed(1159, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1159, false, false, -1);
                                    }

                                    text = AnimationEffectName((int)shapes[2].AnimationSettings.EntryEffect).ToLower();
                                    if (text == StringTable.Decode(1183295).ToLower() ||
                                        text == StringTable.Decode(1183167).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1160, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1160, false, false, -1);
                                    }

                                    if (Math.Abs(shapes[3].Width - 69f) < 31f && Math.Abs(shapes[3].Height - 138f) < 31f)
                                    {
                                        MaintenanceRunner.MarkPassed(1161, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1161, false, false, -1);
                                    }

                                    if (Math.Abs(shapes[3].Left - 240f) < 100f && Math.Abs(shapes[3].Top - 348f) < 100f)
                                    {
                                        MaintenanceRunner.MarkPassed(1162, true, false);
                                        score++;
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1162, false, false, -1);
                                    }

                                    shapes[3].ScaleHeight(1f, MsoTriState.msoCTrue, MsoScaleFrom.msoScaleFromTopLeft);
                                    shapes[3].ScaleWidth(1f, MsoTriState.msoCTrue, MsoScaleFrom.msoScaleFromTopLeft);
                                    MemoryCleaner.Refresh();
                                    if (Math.Abs(shapes[3].Width - 112.5f) < 2f && Math.Abs(shapes[3].Height - 224.875f) < 2f)
                                    {
                                        MaintenanceRunner.MarkPassed(2760, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(2760, false, false, -1);
                                    }

                                    text = AnimationEffectName((int)shapes[3].AnimationSettings.EntryEffect).ToLower();
                                    if (text == StringTable.Decode(1183295).ToLower() ||
                                        text == StringTable.Decode(1183167).ToLower())
                                    {
                                        MaintenanceRunner.MarkPassed(1164, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1164, false, false, -1);
                                    }
                                }
                                else
                                {
                                    failures += MaintenanceRunner.FailMessage(1165, false, false, -1);
                                }
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1166, false, false, -1);
                            }

                            shapes = new PowerPoint.Shape[1];
                            n = 0;
                            // Text shapes on slide 4 are collected as on slide 3: any shape with a
                            // text frame whose name is not exactly one of the two title names.
                            for (i = 1; i <= SlideColorizer.FirstPresentation.Slides[4].Shapes.Count; i++)
                            {
                                text = DynamicCallSites.GetShapeName(SlideColorizer.FirstPresentation.Slides[4].Shapes[i]);
                                if (SlideColorizer.FirstPresentation.Slides[4].Shapes[i].HasTextFrame == MsoTriState.msoTrue)
                                {
                                    if (text != StringTable.Decode(118506) && text != StringTable.Decode(118546))
                                    {
                                        n++;
                                        Array.Resize(ref shapes, n + 1);
                                        shapes[n] = SlideColorizer.FirstPresentation.Slides[4].Shapes[i];
                                    }
                                }
                            }

                            // At least three such shapes pass 1167. The count includes every
                            // collected shape, not only the expected answers.
                            if (MaintenanceRunner.UpperBound(shapes) >= 3)
                            {
                                MaintenanceRunner.MarkPassed(1167, true, false);
                                score++;
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1167, false, false, -1);
                            }

                            // Any collected shape marks 1181 and starts the per-answer matching.
                            // No shape fails 1181 and gives 1168 to 1179 no message.
                            if (MaintenanceRunner.UpperBound(shapes) > 0)
                            {
                                MaintenanceRunner.MarkPassed(1181, true, false);
                                SortShapes(ref shapes, StringTable.Decode(26715), false);
                                bool firstFound = false;
                                bool secondFound = false;
                                bool thirdFound = false;
                                for (i = 1; i <= MaintenanceRunner.UpperBound(shapes); i++)
                                {
                                    text = MaintenanceRunner.Replace(
                                        MaintenanceRunner.CleanText(shapes[i].TextFrame.TextRange.Text.ToString(), false),
                                        MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                    // The first answer depends on AccessVersion; with an unknown
                                    // version it never matches and 1168 to 1171 fail below.
                                    if ((StateHolder.AccessVersion == StringTable.Decode(1986) &&
                                         text.ToLower() == StringTable.Decode(1183416).ToLower()) ||
                                        (StateHolder.AccessVersion == StringTable.Decode(36425) &&
                                         text.ToLower() == StringTable.Decode(1183427).ToLower()))
                                    {
                                        MaintenanceRunner.MarkPassed(1168, true, false);
                                        score++;
                                        firstFound = true;
                                        if (shapes[i].Fill.ForeColor.RGB != 16777215)
                                        {
                                            MaintenanceRunner.MarkPassed(1169, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1169, true, false, -1);
                                        }

                                        text = AnimationEffectName((int)shapes[i].AnimationSettings.EntryEffect).ToLower();
                                        if (text == StringTable.Decode(1183295).ToLower() ||
                                            text == StringTable.Decode(1183167).ToLower())
                                        {
                                            MaintenanceRunner.MarkPassed(1170, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1170, false, false, -1);
                                        }

                                        // The 3-D test is wrapped. If reading ThreeD throws, the
                                        // shape passes 1171 only when its lowercased name equals
                                        // either of two names.
                                        try
                                        {
                                            if (shapes[i].ThreeD.Visible == MsoTriState.msoTrue)
                                            {
                                                MaintenanceRunner.MarkPassed(1171, true, false);
                                                score++;
                                                score++;
                                            }
                                            else
                                            {
                                                failures += MaintenanceRunner.FailMessage(1171, false, false, -1);
                                            }
                                        }
                                        catch
                                        {
                                            if (DynamicCallSites.GetShapeName(shapes[i]).ToLower() == StringTable.Decode(332317).ToLower() ||
                                                DynamicCallSites.GetShapeName(shapes[i]).ToLower() == StringTable.Decode(1183436).ToLower())
                                            {
                                                MaintenanceRunner.MarkPassed(1171, true, false);
                                                score++;
                                                score++;
                                            }
                                            else
                                            {
                                                failures += MaintenanceRunner.FailMessage(1171, false, false, -1);
                                            }
                                        }
                                    }
                                    else if ((StateHolder.AccessVersion == StringTable.Decode(1986) &&
                                              text.ToLower() == StringTable.Decode(1183445).ToLower()) ||
                                             (StateHolder.AccessVersion == StringTable.Decode(36425) &&
                                              text.ToLower() == StringTable.Decode(1183445).ToLower()))
                                    {
                                        // Second answer: the same expected text is used for both
                                        // versions, and a version matching neither value cannot
                                        // match.
                                        MaintenanceRunner.MarkPassed(1172, true, false);
                                        score++;
                                        if (shapes[i].Fill.ForeColor.RGB != 16777215)
                                        {
                                            MaintenanceRunner.MarkPassed(1173, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1173, true, false, -1);
                                        }

                                        text = AnimationEffectName((int)shapes[i].AnimationSettings.EntryEffect).ToLower();
                                        if (text == StringTable.Decode(1183295).ToLower() ||
                                            text == StringTable.Decode(1183167).ToLower())
                                        {
                                            MaintenanceRunner.MarkPassed(1174, true, false);
                                            score++;
                                            // secondFound is set only when the animation also
                                            // passes, and the 3-D test 1175 runs only then. A
                                            // matching shape with another animation therefore also
                                            // gets the four messages for 1172 to 1175 from the
                                            // block below, beside the passes already marked for
                                            // 1172 and 1173.
                                            secondFound = true;
                                            try
                                            {
                                                if (shapes[i].ThreeD.Visible == MsoTriState.msoTrue)
                                                {
                                                    MaintenanceRunner.MarkPassed(1175, true, false);
                                                    score++;
                                                    score++;
                                                }
                                                else
                                                {
                                                    failures += MaintenanceRunner.FailMessage(1175, false, false, -1);
                                                }
                                            }
                                            catch
                                            {
                                                if (DynamicCallSites.GetShapeName(shapes[i]).ToLower() == StringTable.Decode(332317).ToLower() ||
                                                    DynamicCallSites.GetShapeName(shapes[i]).ToLower() == StringTable.Decode(1183436).ToLower())
                                                {
                                                    MaintenanceRunner.MarkPassed(1175, true, false);
                                                    score++;
                                                    score++;
                                                }
                                                else
                                                {
                                                    failures += MaintenanceRunner.FailMessage(1175, false, false, -1);
                                                }
                                            }
                                        }
                                    }
                                    else if (text.ToLower() == StringTable.Decode(1183456).ToLower() ||
                                             (StateHolder.AccessVersion == StringTable.Decode(36425) &&
                                              text.ToLower() == StringTable.Decode(1183487)) ||
                                             text.ToLower() == StringTable.Decode(1183514))
                                    {
                                        // The third answer matches Decode(1183456) for any
                                        // version, Decode(1183487) only for the 36425 version, or
                                        // Decode(1183514) for any version.
                                        MaintenanceRunner.MarkPassed(1176, true, false);
                                        score++;
                                        thirdFound = true;
                                        if (shapes[i].Fill.ForeColor.RGB != 16777215)
                                        {
                                            MaintenanceRunner.MarkPassed(1177, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1177, true, false, -1);
                                        }

                                        text = AnimationEffectName((int)shapes[i].AnimationSettings.EntryEffect).ToLower();
                                        if (text == StringTable.Decode(1183295).ToLower() ||
                                            text == StringTable.Decode(1183167).ToLower())
                                        {
                                            MaintenanceRunner.MarkPassed(1178, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1178, false, false, -1);
                                        }

                                        try
                                        {
                                            if (shapes[i].ThreeD.Visible == MsoTriState.msoTrue)
                                            {
                                                MaintenanceRunner.MarkPassed(1179, true, false);
                                                score++;
                                                score++;
                                            }
                                            else
                                            {
                                                failures += MaintenanceRunner.FailMessage(1179, false, false, -1);
                                            }
                                        }
                                        catch
                                        {
                                            if (DynamicCallSites.GetShapeName(shapes[i]).ToLower() == StringTable.Decode(332317).ToLower() ||
                                                DynamicCallSites.GetShapeName(shapes[i]).ToLower() == StringTable.Decode(1183436).ToLower())
                                            {
                                                MaintenanceRunner.MarkPassed(1179, true, false);
                                                score++;
                                                score++;
                                            }
                                            else
                                            {
                                                failures += MaintenanceRunner.FailMessage(1179, false, false, -1);
                                            }
                                        }
                                    }
                                }

                                // Each missing answer on slide 4 fails four requirements: text,
                                // fill, animation and 3-D.
                                if (!firstFound)
                                {
                                    failures += MaintenanceRunner.FailMessage(1168, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1169, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1170, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1171, false, false, -1);
                                }

                                if (!secondFound)
                                {
                                    failures += MaintenanceRunner.FailMessage(1172, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1173, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1174, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1175, false, false, -1);
                                }

                                if (!thirdFound)
                                {
                                    failures += MaintenanceRunner.FailMessage(1176, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1177, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1178, false, false, -1);
                                    failures += MaintenanceRunner.FailMessage(1179, false, false, -1);
                                }
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1181, false, false, -1);
                            }
                        }
                    }
                }
                catch
                {
                }

                // Slide 5 section. It needs at least five slides and checks a text, the
                // transition, a chart and its animation.
                try
                {
                    if (part == 0 || part == 5)
                    {
                        if (SlideColorizer.FirstPresentation.Slides.Count >= 5)
                        {
                            // Every shape with a text frame is collected here, title-named shapes
                            // included, unlike slides 3 and 4.
                            shapes = new PowerPoint.Shape[1];
                            n = 0;
                            for (i = 1; i <= SlideColorizer.FirstPresentation.Slides[5].Shapes.Count; i++)
                            {
                                if (SlideColorizer.FirstPresentation.Slides[5].Shapes[i].HasTextFrame == MsoTriState.msoTrue)
                                {
                                    n++;
                                    Array.Resize(ref shapes, n + 1);
                                    shapes[n] = SlideColorizer.FirstPresentation.Slides[5].Shapes[i];
                                }
                            }

                            // 1182 and 1185 test the same condition, at least one text shape, but
                            // only 1182 adds a point. The inner UpperBound test below repeats the
                            // outer one.
                            if (MaintenanceRunner.UpperBound(shapes) >= 1)
                            {
                                MaintenanceRunner.MarkPassed(1182, true, false);
                                score++;
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1182, false, false, -1);
                            }

                            if (MaintenanceRunner.UpperBound(shapes) > 0)
                            {
                                MaintenanceRunner.MarkPassed(1185, true, false);
                                // After sorting by Decode(26715), only slot 1 is compared with the
                                // expected text for 1183.
                                SortShapes(ref shapes, StringTable.Decode(26715), false);
                                if (MaintenanceRunner.UpperBound(shapes) >= 1)
                                {
                                    text = MaintenanceRunner.Replace(
                                        MaintenanceRunner.CleanText(shapes[1].TextFrame.TextRange.Text.ToString(), false),
                                        MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                    if (text.ToLower() == StringTable.Decode(1183549).ToLower() ||
                                        (StateHolder.AccessVersion == StringTable.Decode(36425) &&
                                         text.ToLower() == StringTable.Decode(1183568)))
                                    {
                                        MaintenanceRunner.MarkPassed(1183, true, false);
                                        score++;
                                    }
                                    else
                                    {
                                        failures += MaintenanceRunner.FailMessage(1183, false, false, -1);
                                    }
                                }
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1185, false, false, -1);
                            }

                            // Transition 1186 uses the same negative test as the other slides.
                            text = AnimationEffectName(
                                    (int)SlideColorizer.FirstPresentation.Slides[5].SlideShowTransition.EntryEffect)
                                .ToLower();
                            if (text != StringTable.Decode(1182795).ToLower() &&
                                text != StringTable.Decode(1182824))
                            {
                                MaintenanceRunner.MarkPassed(1186, true, false);
                                score++;
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1186, false, false, -1);
                            }

                            // Chart collection: with no flag, embedded OLE objects; with any flag,
                            // shapes whose HasChart is msoTrue. Each test has its own try, so
                            // shapes that throw are skipped. The flag test sits inside the loop
                            // but gives the same answer for every shape.
                            shapes = new PowerPoint.Shape[1];
                            n = 0;
                            for (i = 1; i <= SlideColorizer.FirstPresentation.Slides[5].Shapes.Count; i++)
                            {
                                if (!ShadowCheckEnabled && !SlideCheckEnabled && !ShapeCheckEnabled && !ExportCheckEnabled)
                                {
                                    try
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[5].Shapes[i].Type ==
                                            MsoShapeType.msoEmbeddedOLEObject)
                                        {
                                            n++;
                                            Array.Resize(ref shapes, n + 1);
                                            shapes[n] = SlideColorizer.FirstPresentation.Slides[5].Shapes[i];
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[5].Shapes[i].HasChart == MsoTriState.msoTrue)
                                        {
                                            n++;
                                            Array.Resize(ref shapes, n + 1);
                                            shapes[n] = SlideColorizer.FirstPresentation.Slides[5].Shapes[i];
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            // Any collected chart marks 1195 and runs the chart checks on slot 1
                            // after sorting. No chart fails 1195 and gives 1187 to 1193 no
                            // message.
                            if (MaintenanceRunner.UpperBound(shapes) > 0)
                            {
                                MaintenanceRunner.MarkPassed(1195, true, false);
                                // Declared outside the try, so the cleanup after the catch can
                                // close the workbook and quit Excel whether or not the checks
                                // threw.
                                Excel._Application excelApp = null;
                                Excel.Workbook workbook = null;
                                try
                                {
                                    PowerPoint.Chart slideChart = null;
                                    Excel.Chart excelChart = null;
                                    SortShapes(ref shapes, StringTable.Decode(26715), false);
                                    if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                                    {
                                        try
                                        {
                                            // In flag mode the chart is read straight from the
                                            // shape first. If that throws, Excel is started
                                            // through CreateObject with the Decode(276145) name, a
                                            // workbook is added, and the slide shape is copied and
                                            // pasted into its first sheet so the chart can be read
                                            // from the pasted shape.
                                            slideChart = shapes[1].Chart;
                                        }
                                        catch
                                        {
                                            excelApp = (Excel._Application)ProcessTextReader.CreateObject(StringTable.Decode(276145));
                                            workbook = excelApp.Workbooks.Add(Type.Missing);
                                            Excel.Worksheet sheet = (Excel.Worksheet)((Excel._Workbook)workbook).Sheets[1];
                                            try
                                            {
                                                // If the copy, the paste or the read of the pasted
                                                // chart throws, the workbook is closed without
                                                // saving and Excel quits, leaving excelChart null.
                                                shapes[1].Copy();
                                                ((Excel._Worksheet)sheet).Paste(Type.Missing, Type.Missing);
                                                excelChart = ((Excel._Worksheet)sheet).Shapes.Item(1).Chart;
                                            }
                                            catch
                                            {
                                                ((Excel._Workbook)workbook).Close(false, Type.Missing, Type.Missing);
                                                excelApp.Quit();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With no flag, the OLE object is cast to a PowerPoint
                                        // chart. A failed cast goes to the catch, which hands the
                                        // object to ValidateObject.
                                        slideChart = (PowerPoint.Chart)shapes[1].OLEFormat.Object;
                                    }

                                    // Only one of slideChart and excelChart is checked. If neither
                                    // was obtained, the first read of excelChart below throws and
                                    // control goes to the catch.
                                    if (slideChart != null)
                                    {
                                        // Series 1 must use the cone-to-point bar shape for 1187
                                        // and series 2 cone-to-max for 1188. SeriesCollection is
                                        // indexed from 1.
                                        if (((PowerPoint.Series)slideChart.SeriesCollection(1)).BarShape ==
                                            PowerPoint.XlBarShape.xlConeToPoint)
                                        {
                                            MaintenanceRunner.MarkPassed(1187, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1187, false, false, -1);
                                        }

                                        if (((PowerPoint.Series)slideChart.SeriesCollection(2)).BarShape ==
                                            PowerPoint.XlBarShape.xlConeToMax)
                                        {
                                            MaintenanceRunner.MarkPassed(1188, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1188, false, false, -1);
                                        }

                                        if (slideChart.HasLegend)
                                        {
                                            MaintenanceRunner.MarkPassed(1189, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1189, false, false, -1);
                                        }

                                        // The Decode(323296) property of each series is read with
                                        // GetProperty, turned into a string and parsed as an int,
                                        // and any value other than 0 passes. Both series report
                                        // under 1191, so it can pass twice, or pass and fail in
                                        // the same run. A value that int.Parse cannot read throws
                                        // into the catch.
                                        if (int.Parse(MaintenanceRunner.GetProperty(
                                                (PowerPoint.Series)slideChart.SeriesCollection(1),
                                                StringTable.Decode(323296)).ToString()) != 0)
                                        {
                                            MaintenanceRunner.MarkPassed(1191, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1191, false, false, -1);
                                        }

                                        if (int.Parse(MaintenanceRunner.GetProperty(
                                                (PowerPoint.Series)slideChart.SeriesCollection(2),
                                                StringTable.Decode(323296)).ToString()) != 0)
                                        {
                                            MaintenanceRunner.MarkPassed(1191, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1191, false, false, -1);
                                        }

                                        // The chart area must use the desert preset gradient. With
                                        // ShapeCheckEnabled or ExportCheckEnabled, a mixed preset
                                        // is also accepted.
                                        if (slideChart.ChartArea.Fill.PresetGradientType == MsoPresetGradientType.msoGradientDesert ||
                                            ((ShapeCheckEnabled || ExportCheckEnabled) &&
                                             slideChart.ChartArea.Fill.PresetGradientType == MsoPresetGradientType.msoPresetGradientMixed))
                                        {
                                            MaintenanceRunner.MarkPassed(1192, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1192, false, false, -1);
                                        }
                                    }
                                    else
                                    {
                                        // The same five checks, run against the chart pasted into
                                        // Excel, using Excel's series and bar-shape types.
                                        if (((Excel.Series)excelChart.SeriesCollection(1)).BarShape ==
                                            Excel.XlBarShape.xlConeToPoint)
                                        {
                                            MaintenanceRunner.MarkPassed(1187, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1187, false, false, -1);
                                        }

                                        if (((Excel.Series)excelChart.SeriesCollection(2)).BarShape ==
                                            Excel.XlBarShape.xlConeToMax)
                                        {
                                            MaintenanceRunner.MarkPassed(1188, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1188, false, false, -1);
                                        }

                                        if (excelChart.HasLegend)
                                        {
                                            MaintenanceRunner.MarkPassed(1189, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1189, false, false, -1);
                                        }

                                        if (int.Parse(MaintenanceRunner.GetProperty(
                                                (Excel.Series)excelChart.SeriesCollection(1),
                                                StringTable.Decode(323296)).ToString()) != 0)
                                        {
                                            MaintenanceRunner.MarkPassed(1191, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1191, false, false, -1);
                                        }

                                        if (int.Parse(MaintenanceRunner.GetProperty(
                                                (Excel.Series)excelChart.SeriesCollection(2),
                                                StringTable.Decode(323296)).ToString()) != 0)
                                        {
                                            MaintenanceRunner.MarkPassed(1191, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1191, false, false, -1);
                                        }

                                        if (excelChart.ChartArea.Fill.PresetGradientType == MsoPresetGradientType.msoGradientDesert ||
                                            ((ShapeCheckEnabled || ExportCheckEnabled) &&
                                             excelChart.ChartArea.Fill.PresetGradientType == MsoPresetGradientType.msoPresetGradientMixed))
                                        {
                                            MaintenanceRunner.MarkPassed(1192, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1192, false, false, -1);
                                        }
                                    }
                                }
                                catch
                                {
                                    // Any exception in the chart checks lands here, and points
                                    // earned before it are kept. ValidateObject receives the raw
                                    // OLE object and can change failures and score through its ref
                                    // parameters. Only when it returns false are the five chart
                                    // requirements failed here.
                                    if (!DynamicCallSites.ValidateObject(shapes[1].OLEFormat.Object, ref failures, ref score))
                                    {
                                        failures += MaintenanceRunner.FailMessage(1187, false, false, -1);
                                        failures += MaintenanceRunner.FailMessage(1188, false, false, -1);
                                        failures += MaintenanceRunner.FailMessage(1189, false, false, -1);
                                        failures += MaintenanceRunner.FailMessage(1191, false, false, -1);
                                        failures += MaintenanceRunner.FailMessage(1192, false, false, -1);
                                    }
                                }

                                // Cleanup runs after the catch. In the paste-failure path the
                                // workbook is already closed and Excel has quit, so these calls
                                // can throw, and the empty catch absorbs that.
                                if (excelApp != null)
                                {
                                    try
                                    {
                                        ((Excel._Workbook)workbook).Close(false, Type.Missing, Type.Missing);
                                        excelApp.Quit();
                                    }
                                    catch
                                    {
                                    }
                                }

                                // Animation requirement 1193 differs by mode. With any flag, the
                                // main sequence must hold exactly five effects and the fifth must
                                // be wipe or dissolve, so four or six effects fail. With no flag,
                                // the first effect must build the chart by category.
                                if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                                {
                                    found = false;
                                    try
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[5].TimeLine.MainSequence.Count == 5)
                                        {
                                            try
                                            {
                                                if (SlideColorizer.FirstPresentation.Slides[5].TimeLine.MainSequence[5].EffectType ==
                                                    PowerPoint.MsoAnimEffect.msoAnimEffectWipe ||
                                                    SlideColorizer.FirstPresentation.Slides[5].TimeLine.MainSequence[5].EffectType ==
                                                    PowerPoint.MsoAnimEffect.msoAnimEffectDissolve)
                                                {
                                                    found = true;
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        if (found)
                                        {
                                            MaintenanceRunner.MarkPassed(1193, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1193, false, false, -1);
                                        }
                                    }
                                    catch
                                    {
                                        failures += MaintenanceRunner.FailMessage(1193, false, false, -1);
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[5].TimeLine.MainSequence[1].EffectInformation
                                                .BuildByLevelEffect == PowerPoint.MsoAnimateByLevel.msoAnimateChartByCategory)
                                        {
                                            MaintenanceRunner.MarkPassed(1193, true, false);
                                            score++;
                                        }
                                        else
                                        {
                                            failures += MaintenanceRunner.FailMessage(1193, false, false, -1);
                                        }
                                    }
                                    catch
                                    {
                                        failures += MaintenanceRunner.FailMessage(1193, false, false, -1);
                                    }
                                }
                            }
                            else
                            {
                                failures += MaintenanceRunner.FailMessage(1195, false, false, -1);
                            }
                        }
                    }
                }
                catch
                {
                }

                // Master checks run only when part is 0 and share one try with an empty catch. An
                // exception in any of them skips the rest with no message.
                try
                {
                    if (part == 0)
                    {
                        found = false;
                        // Searches every design's slide master for a shape turned near vertical:
                        // rotation within 10 of 270 or of 90, or upward text. A rotation of 265 is
                        // 5 off 270 and passes. The break leaves only the inner loop, but found
                        // stays true. TextFrame is read only when both rotation tests fail, and if
                        // that read throws, the section catch skips 1196, 1197 and 2746.
                        for (i = 1; i <= SlideColorizer.FirstPresentation.Designs.Count; i++)
                        {
                            for (n = 1; n <= SlideColorizer.FirstPresentation.Designs[i].SlideMaster.Shapes.Count; n++)
                            {
                                if (Math.Abs(SlideColorizer.FirstPresentation.Designs[i].SlideMaster.Shapes[n].Rotation - 270f) < 10f ||
                                    Math.Abs(SlideColorizer.FirstPresentation.Designs[i].SlideMaster.Shapes[n].Rotation - 90f) < 10f ||
                                    SlideColorizer.FirstPresentation.Designs[i].SlideMaster.Shapes[n].TextFrame.Orientation ==
                                    MsoTextOrientation.msoTextOrientationUpward)
                                {
                                    found = true;
                                    break;
                                }
                            }
                        }

                        if (found)
                        {
                            MaintenanceRunner.MarkPassed(1196, true, false);
                            score++;
                        }
                        else
                        {
                            failures += MaintenanceRunner.FailMessage(1196, false, false, -1);
                        }

                        // 1197 passes when the master hides headers and footers on the title
                        // slide, or when slide 1 does not display master shapes.
                        if (SlideColorizer.FirstPresentation.SlideMaster.HeadersFooters.DisplayOnTitleSlide ==
                            MsoTriState.msoFalse)
                        {
                            MaintenanceRunner.MarkPassed(1197, true, false);
                            score++;
                        }
                        else if (SlideColorizer.FirstPresentation.Slides[1].DisplayMasterShapes == MsoTriState.msoFalse)
                        {
                            MaintenanceRunner.MarkPassed(1197, true, false);
                            score++;
                        }
                        else
                        {
                            failures += MaintenanceRunner.FailMessage(1197, false, false, -1);
                        }

                        targetShape = null;
                        found = false;
                        // Finds the first master shape whose placeholder type is footer. If
                        // reading PlaceholderFormat throws for a shape, the section catch ends the
                        // search and 2746 gets no message.
                        for (i = 1; i <= SlideColorizer.FirstPresentation.SlideMaster.Shapes.Count; i++)
                        {
                            if (SlideColorizer.FirstPresentation.SlideMaster.Shapes[i].PlaceholderFormat.Type ==
                                PowerPoint.PpPlaceholderType.ppPlaceholderFooter)
                            {
                                targetShape = SlideColorizer.FirstPresentation.SlideMaster.Shapes[i];
                                break;
                            }
                        }

                        if (targetShape != null)
                        {
                            // The footer must sit at the left edge, with Left from -10 to 20
                            // inclusive, and its bottom must be within 20 of the master height.
                            // With a master height of 540, a footer at top 500 and height 30 ends
                            // at 530, 10 off, and passes.
                            if (targetShape.Left >= -10f && targetShape.Left <= 20f &&
                                Math.Abs(SlideColorizer.FirstPresentation.SlideMaster.Height -
                                         (targetShape.Top + targetShape.Height)) < 20f)
                            {
                                // The expected text may be in the placeholder or in the master's
                                // HeadersFooters footer text, and any of three fragments is
                                // enough. The footer must also be set visible.
                                if (targetShape.TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(1183583)) ||
                                    targetShape.TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(178466)) ||
                                    targetShape.TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(178411)) ||
                                    SlideColorizer.FirstPresentation.SlideMaster.HeadersFooters.Footer.Text.ToString()
                                        .Contains(StringTable.Decode(1183583)) ||
                                    SlideColorizer.FirstPresentation.SlideMaster.HeadersFooters.Footer.Text.ToString()
                                        .Contains(StringTable.Decode(178466)) ||
                                    SlideColorizer.FirstPresentation.SlideMaster.HeadersFooters.Footer.Text.ToString()
                                        .Contains(StringTable.Decode(178411)))
                                {
                                    if (SlideColorizer.FirstPresentation.SlideMaster.HeadersFooters.Footer.Visible ==
                                        MsoTriState.msoTrue)
                                    {
                                        found = true;
                                    }
                                }
                            }
                        }

                        if (found)
                        {
                            MaintenanceRunner.MarkPassed(2746, true, false);
                            score++;
                        }
                        else
                        {
                            failures += MaintenanceRunner.FailMessage(2746, false, false, -1);
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                failures += MaintenanceRunner.FailMessage(2510, false, false, -1);
            }

            if (SlideColorizer.FirstPresentation != null)
            {
                // Closes the graded presentation before another file is opened into the same
                // shared field.
                SlideColorizer.FirstPresentation.Close();
            }

            SlideColorizer.FirstPresentation = null;
            // Opens Decode(1180827) under the database path, with the same flag suffix rule, into
            // the shared field. After this, SlideColorizer.FirstPresentation refers to that file
            // rather than the graded one, and the failure document printed below uses it.
            bool reopened = OpenPresentation(
                ref SlideColorizer.FirstPresentation,
                StateHolder.DatabasePath + StringTable.Decode(1180827) +
                MaintenanceRunner.Choose(
                    ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled,
                    StringTable.Decode(367282), ""));
            // A cancellation recorded in SlideColorizer.State sets the score to 0 after all checks
            // have run. The failures text is kept.
            if (SlideColorizer.State.IsCancelled)
            {
                score = 0;
            }

            try
            {
                // Stores the parsed ProcessTextReader.Content under a key built around
                // SlideColorizer.Label. If the content is not an integer, int.Parse throws and the
                // write is skipped silently.
                RegistryHelper.WriteValue(
                    StringTable.Decode(93165) + SlideColorizer.Label + StringTable.Decode(1153445),
                    StringTable.Decode(1180890),
                    int.Parse(ProcessTextReader.Content),
                    false);
            }
            catch
            {
            }

            // Path for the Decode(175247) kind or for batch runs. With no failures and no
            // cancellation, Office sessions are closed and the score becomes the entry's MaxScore,
            // however many points were counted. The result is reported, and the method returns
            // that score, or 0 when Report returns false.
            if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
            {
                if (failures == "" && !SlideColorizer.State.IsCancelled)
                {
                    MaintenanceRunner.CloseOfficeSessions();
                    score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    if (ResultReporter.Report(questionIndex, score, score.ToString() + failures))
                    {
                        return score;
                    }

                    return 0;
                }

                // Otherwise the failures are finalised and printed with the current application
                // and presentation, which is the file reopened above. Execution then reaches the
                // common ending, which finalises failures again and closes Office sessions a
                // second time.
                failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);
                object application = SlideColorizer.PowerPointApp;
                object presentation = SlideColorizer.FirstPresentation;
                MaintenanceRunner.PrintDocument(ref application, ref presentation, failures, score, true, true);
                MaintenanceRunner.CloseOfficeSessions();
            }

            // Common ending: FinalizeErrors receives the failures text and SharedFlags by
            // reference, Office sessions are closed, and the score, possibly 0 after cancellation,
            // is returned.
            failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);
            MaintenanceRunner.CloseOfficeSessions();
            return score;
        }
    }
}
