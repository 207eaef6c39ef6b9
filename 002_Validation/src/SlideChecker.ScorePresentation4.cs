/*
 * Grades a presentation exercise of up to five slides and returns the points earned. It saves
 * whatever presentation SlideColorizer.FirstPresentation currently holds, then opens the exercise
 * file, whose name is built from DatabasePath, versionPart and a suffix chosen by the four check
 * flags. If that fails, it tries two other names directly through PowerPoint. Once a copy is
 * saved, it runs slide-by-slide checks that add points to score and append FailMessage notes to s.
 * Each of slides 1 to 4 has its own try block, whose catch reads the count marker to decide which
 * later checks get failure notes. Finally it closes the file, reopens another, writes a registry
 * value, and reports, prints or just finalizes the result, depending on StateHolder.Kind2 and
 * IsBatch.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Text;
using System.IO.Ports;
using Microsoft.Office.Interop.Access.Dao;
using System.Media;
using WindowScrape.Types;
using Microsoft.Office.Core;
using static Validation.SlideChecker;
using static Validation.MaintenanceRunner;
namespace Validation
{
    internal partial class SlideChecker
    {
        /// <summary>
        /// Returns the accumulated score. It is set to 0 when SlideColorizer.State.IsCancelled is
        /// set, and on the report path it is replaced by the stored entry score. questionIndex is
        /// used only when the result goes to ResultReporter.Report. Every check reads and writes
        /// the shared SlideColorizer.FirstPresentation, so nothing else should change that field
        /// while this method runs.
        /// </summary>
        public static int ScorePresentation4(int questionIndex)
        {

            // score is the running total and s the accumulated failure notes. count is the per-slide
            // progress marker read by each slide's catch. found, text, k and num are scratch values
            // reused by several checks, so each check sets them before use.
            int score = 0;
            int count = 0;
            // Counts shapes on slide 1 that have the compared fill value and the 139.875 target
            // width. Check 971 reads it after the position scan.
            int targetWidthCount = 0;
            int num = 0;
            int k = 0;
            // part is assigned 0 and never changed in this method, so every "part == 0 || part ==
            // n" test below passes and all five slide sections run.
            int part = 0;

            string s = "";

            bool found = false;
            string text = "";
            // foundShape holds the single shape a check is about, such as the forward action
            // button on slide 2 or the chart object on slide 3. It is reset to null before each
            // search.
            Microsoft.Office.Interop.PowerPoint.Shape foundShape = null;
            // Collected shapes start at index 1, and index 0 stays null. GetUpperBound(0) and
            // MaintenanceRunner.UpperBound therefore give the number of shapes collected. For
            // example, after two Array.Resize calls the array has length 3 and upper bound 2.
            Microsoft.Office.Interop.PowerPoint.Shape[] shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];

            string versionPart = "";

            // versionPart is part of the exercise file name and depends on AccessVersion. For any other
            // AccessVersion value it stays empty, and the name is built without it.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                versionPart = StringTable.Decode(1179244);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                versionPart = StringTable.Decode(1179259);
            }
            score = 0;
            s = "";
            text = "";
            // Saves the previously held presentation before the reference is dropped. If
            // FirstPresentation is null or the save fails, the exception is swallowed and the
            // method goes on.
            try
            {
                SlideColorizer.FirstPresentation.Save();
            }
            catch
            {
            }
            SlideColorizer.FirstPresentation = null;
            // The first attempt adds the suffix from MaintenanceRunner.Choose whenever any of the
            // four flags is set, and an empty string otherwise. The null test below treats a
            // FirstPresentation that is still null as a failed open.
            OpenPresentation(ref SlideColorizer.FirstPresentation, StateHolder.DatabasePath + StringTable.Decode(756431) + versionPart + StringTable.Decode(260509) + MaintenanceRunner.Choose(ShadowCheckEnabled || SlideCheckEnabled || (ShapeCheckEnabled || ExportCheckEnabled), StringTable.Decode(367282), ""));
            if (SlideColorizer.FirstPresentation == null)
            {
                // First fallback: the same base name without the flag suffix. It is opened
                // directly through PowerPoint only when File.Exists finds it.
                if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(756431) + versionPart + StringTable.Decode(260509)))
                {
                    // Clearing PowerPointApp makes the following test true, so
                    // LaunchPowerPointByProgId runs before Presentations.Open is called on
                    // PowerPointApp on this path.
                    SlideColorizer.PowerPointApp = null;
                    if (SlideColorizer.PowerPointApp == null)
                    {
                        SlideColorizer.LaunchPowerPointByProgId();
                    }
                    // The three MsoTriState arguments are passed positionally to
                    // Presentations.Open. If this open throws, nothing here catches it.
                    SlideColorizer.FirstPresentation = SlideColorizer.PowerPointApp.Presentations.Open(StateHolder.DatabasePath + StringTable.Decode(756431) + versionPart + StringTable.Decode(260509), MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
                }
            }
            if (SlideColorizer.FirstPresentation == null)
            {
                // Second fallback: the same base and versionPart with a different trailing name
                // part. It is tried only if both earlier attempts left FirstPresentation null and
                // the file exists.
                if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(756431) + versionPart + StringTable.Decode(260433)))
                {
                    SlideColorizer.PowerPointApp = null;
                    if (SlideColorizer.PowerPointApp == null)
                    {
                        SlideColorizer.LaunchPowerPointByProgId();
                    }
                    SlideColorizer.FirstPresentation = SlideColorizer.PowerPointApp.Presentations.Open(StateHolder.DatabasePath + StringTable.Decode(756431) + versionPart + StringTable.Decode(260433), MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
                }
            }

            // When no attempt produced a presentation, all grading is skipped and only check 2508
            // gets a failure note, at the else below.
            if (SlideColorizer.FirstPresentation != null)
            {
                try
                {

                    // A copy is saved under DatabasePath with a fixed name. Check 2508 is marked
                    // passed only after SaveCopyAs returns. If it throws, control jumps to the
                    // outermost catch, and no slide is graded.
                    SlideColorizer.FirstPresentation.SaveCopyAs(StateHolder.DatabasePath + StringTable.Decode(1179278), Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsDefault, MsoTriState.msoTriStateMixed);
                    MarkPassed(2508, true);

                    if (part == 0)
                    {
                        // The exercise expects exactly five slides, and check 967 is worth two
                        // points. With four or six slides the check fails, but each slide section
                        // below still runs if its slide exists.
                        if (SlideColorizer.FirstPresentation.Slides.Count == 5)
                        {
                            MarkPassed(967, true);
                            score = score + 1;
                            score = score + 1;

                        }
                        else
                        {
                            s = s + FailMessage(967, false);
                        }
                    }

                    // Slide 1 checks: the background, flattening of grouped shapes, a target-size
                    // shape and its position, three text boxes, and the design and its masters. An
                    // exception anywhere in here goes to the catch below, which uses count to note
                    // the checks not yet reached.
                    try
                    {
                        if (part == 0 || part == 1)
                        {
                            // With no slides, this whole section is skipped silently. No failure
                            // notes are added for 968 to 1039, because the catch runs only on an
                            // exception.
                            if (SlideColorizer.FirstPresentation.Slides.Count >= 1)
                            {

                                // With any flag set, the background passes only when slide 1 has a
                                // textured fill, in which case text is set to the expected name. With
                                // no flag set, the texture name is read instead, and the test
                                // after this block compares it.
                                if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                                {
                                    text = "";
                                    if (SlideColorizer.FirstPresentation.Slides[1].Background.Fill.Type == MsoFillType.msoFillTextured)
                                    {
                                        text = StringTable.Decode(1179333);
                                    }
                                }
                                else
                                {
                                    text = "";

                                    text = "";
                                    // These writes detach slide 1 from the master background and
                                    // make its fill visible and opaque, before the texture name is
                                    // read. They change the open presentation, not the copy saved
                                    // above. If the read throws, text stays empty and 968 fails.
                                    SlideColorizer.FirstPresentation.Slides[1].FollowMasterBackground = MsoTriState.msoFalse;
                                    SlideColorizer.FirstPresentation.Slides[1].DisplayMasterShapes = MsoTriState.msoFalse;
                                    SlideColorizer.FirstPresentation.Slides[1].Background.Fill.Visible = MsoTriState.msoTrue;
                                    SlideColorizer.FirstPresentation.Slides[1].Background.Fill.BackColor.SchemeColor = Microsoft.Office.Interop.PowerPoint.PpColorSchemeIndex.ppAccent1;
                                    SlideColorizer.FirstPresentation.Slides[1].Background.Fill.Transparency = 0;
                                    try
                                    {
                                        text = SlideColorizer.FirstPresentation.Slides[1].Background.Fill.TextureName.ToString().ToLower();
                                        text = SlideColorizer.FirstPresentation.Slides[1].Background.Fill.TextureName.ToString().ToLower();
                                    }
                                    catch
                                    {
                                    }
                                }
                                // The background passes when text equals the expected name ignoring
                                // case, or contains a second accepted fragment.
                                if (text.ToLower() == StringTable.Decode(1179333).ToLower() || text.Contains(StringTable.Decode(1179362)))
                                {
                                    // Check 968 is worth two points.
                                    MarkPassed(968, true);
                                    score = score + 1;
                                    score = score + 1;
                                }
                                else
                                {
                                    s = s + FailMessage(968, false);
                                }
                                // count becomes 1 once the background check is done, so a later
                                // exception on this slide no longer adds a 968 note.
                                count = count + 1;
                                // Flattening pass: up to 20 rounds, each calling Ungroup on every
                                // shape on slide 1 so that nested groups open level by level. The
                                // shape count is read again at the start of each round, and the
                                // rounds stop early once the slide holds more than 15 shapes. For
                                // example, a group of four shapes with one nested group of three
                                // becomes separate shapes within two rounds.
                                int j = 1;
                                for (; j <= 20; j++)
                                {
                                    num = SlideColorizer.FirstPresentation.Slides[1].Shapes.Count;
                                    if (num > 15)
                                    {
                                        break;
                                    }
                                    int i = 1;
                                    for (; i <= num; i++)
                                    {
                                        try
                                        {
                                            // Ungroup throws for a shape that is not a group. In
                                            // that case the catch retries only when the shape
                                            // already has the 139.875 by 128.375 target size,
                                            // within 0.2 points each way, and it ignores a second
                                            // failure.
                                            SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Ungroup();
                                        }
                                        catch
                                        {
                                            if (System.Math.Abs(SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Width - 139.875F) < 0.2F)
                                            {
                                                if (System.Math.Abs(SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Height - 128.375F) < 0.2F)
                                                {
                                                    try
                                                    {
                                                        SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Ungroup();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // found becomes true if any shape on slide 1 still has the target size
                                // after flattening. Checks 969 to 971 are scored only when it
                                // does; otherwise only 973 fails and those three get no note.
                                found = false;
                                num = SlideColorizer.FirstPresentation.Slides[1].Shapes.Count;
                                {
                                    int i = 1;
                                    for (; i <= num; i++)
                                    {
                                        // A shape matches when its width and height are each
                                        // within 0.2 points of 139.875 and 128.375. For example, a
                                        // shape 139.9 wide and 128.3 high matches, while one 140.1
                                        // wide does not.
                                        if (System.Math.Abs(SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Width - 139.875F) < 0.2F)
                                        {
                                            if (System.Math.Abs(SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Height - 128.375F) < 0.2F)
                                            {
                                                found = true;
                                            }
                                        }
                                    }
                                }
                                if (found)
                                {
                                    // Check 973 is called with a third argument true and adds no
                                    // points.
                                    MarkPassed(973, true, true);
                                    targetWidthCount = 0;
                                    k = 0;
                                    num = SlideColorizer.FirstPresentation.Slides[1].Shapes.Count;
                                    {
                                        int i = 1;
                                        for (; i <= num; i++)
                                        {
                                            // k counts shapes whose width lies strictly between
                                            // 21.3 and 21.4 points, such as 21.35. Check 970
                                            // passes only when k stays 0.
                                            if (SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Width > 21.3F)
                                            {
                                                if (SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Width < 21.4F)
                                                {
                                                    k = k + 1;
                                                }
                                            }
                                            // The fill colour is compared as a raw RGB integer.
                                            // Among shapes with that fill, targetWidthCount counts those of the
                                            // target width, and check 971 needs exactly one: zero,
                                            // two or more all fail.
                                            if (SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Fill.ForeColor.RGB == 65535)
                                            {
                                                if (System.Math.Abs(SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Width - 139.875F) < 0.2F)
                                                {
                                                    targetWidthCount = targetWidthCount + 1;
                                                }
                                                // A fill-and-width match passes 969 when it sits in
                                                // either of two regions: Top at most 60.25 with Left
                                                // at least 484.75, or Top at most 84.25 with Left at
                                                // least 545.75. For example, Top 70 and Left 550
                                                // fails the first region but passes the second. Each
                                                // qualifying shape adds two points, and continue
                                                // skips the fail note.
                                                if (System.Math.Abs(SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Width - 139.875F) < 0.2F)
                                                {
                                                    if (SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Top <= 60.25F)
                                                    {
                                                        if (SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Left >= 484.75F)
                                                        {
                                                            MarkPassed(969, true);
                                                            score = score + 1;
                                                            score = score + 1;
                                                            continue;
                                                        }
                                                    }
                                                    if (SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Top <= 84.25F)
                                                    {
                                                        if (SlideColorizer.FirstPresentation.Slides[1].Shapes[i].Left >= 545.75F)
                                                        {
                                                            MarkPassed(969, true);
                                                            score = score + 1;
                                                            score = score + 1;
                                                            continue;
                                                        }
                                                    }
                                                    // Reached by a fill-and-width match outside both
                                                    // regions, so each such shape appends its own 969
                                                    // note.
                                                    s = s + FailMessage(969, false);
                                                }
                                            }
                                        }
                                    }
                                    // Check 970 is worth one point.
                                    if (k == 0)
                                    {
                                        MarkPassed(970, true);
                                        score = score + 1;
                                    }
                                    else
                                    {
                                        s = s + FailMessage(970, false);
                                    }
                                    if (targetWidthCount == 0)
                                    {
                                        s = s + FailMessage(971, false);
                                    }
                                    else if (targetWidthCount == 1)
                                    {
                                        MarkPassed(971, true);
                                        score = score + 1;
                                        score = score + 1;
                                    }
                                    else
                                    {
                                        s = s + FailMessage(971, false);
                                    }
                                    // This increment happens only when the target shape was found.
                                    // Together with the increment after the else, count rises by 2
                                    // on the found path and by 1 otherwise.
                                    count = count + 1;
                                }
                                else
                                {
                                    s = s + FailMessage(973, false);
                                }
                                count = count + 1;
                                // Collects the slide 1 shapes that have a text frame with
                                // non-empty text. Shapes without a text frame, or with empty text,
                                // are not collected.
                                shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                                num = 0;
                                k = SlideColorizer.FirstPresentation.Slides[1].Shapes.Count;
                                {
                                    int i = 1;
                                    for (; i <= k; i++)
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[1].Shapes[i].HasTextFrame == MsoTriState.msoTrue)
                                        {
                                            if (SlideColorizer.FirstPresentation.Slides[1].Shapes[i].TextFrame.TextRange.Text != null)
                                            {
                                                if (SlideColorizer.FirstPresentation.Slides[1].Shapes[i].TextFrame.TextRange.Text.ToString() != "")
                                                {
                                                    num = num + 1;
                                                    Array.Resize(ref shapes, num + 1);
                                                    shapes[num] = SlideColorizer.FirstPresentation.Slides[1].Shapes[i];
                                                }
                                            }
                                        }
                                    }
                                }
                                // Exactly three text shapes are required. With two or four, 977
                                // fails, and checks 974 to 976 are neither passed nor noted.
                                if (shapes.GetUpperBound(0) == 3)
                                {
                                    MarkPassed(977, true, true);
                                    // SortShapes orders the collected shapes by the key it
                                    // receives, so shapes[1] to shapes[3] are compared in that
                                    // order and not in slide order.
                                    SortShapes(ref shapes, StringTable.Decode(26715));
                                    // Line breaks are removed first and then every space
                                    // (Chr(32)), so "Ab c" followed by a line break and "d"
                                    // becomes "Abcd" before the comparison.
                                    text = MaintenanceRunner.Replace(shapes[1].TextFrame.TextRange.Text.ToString(), Environment.NewLine, "", 1, -1, 1);
                                    text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                    if (text.ToLower() == StringTable.Decode(1180931).ToLower() || text.ToLower() == StringTable.Decode(1180962))
                                    {
                                        // Checks 974 to 976 use the three-argument MarkPassed form
                                        // and add no points, unlike most checks here.
                                        MarkPassed(974, true, true);
                                    }
                                    else
                                    {
                                        s = s + FailMessage(974, false);
                                    }
                                    text = MaintenanceRunner.Replace(shapes[2].TextFrame.TextRange.Text.ToString(), Environment.NewLine, "", 1, -1, 1);
                                    text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                    // This test accepts either an exact match ignoring case or
                                    // lowered text that contains the second expected fragment.
                                    if (text.ToLower() == StringTable.Decode(1180991).ToLower() || text.ToLower().Contains(StringTable.Decode(1181078)))
                                    {
                                        MarkPassed(975, true, true);
                                    }
                                    else
                                    {
                                        s = s + FailMessage(975, false);
                                    }
                                    text = MaintenanceRunner.Replace(shapes[3].TextFrame.TextRange.Text.ToString(), Environment.NewLine, "", 1, -1, 1);
                                    text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                    if (text.ToLower() == StringTable.Decode(1181097).ToLower() || text.Contains(StringTable.Decode(1179727)))
                                    {
                                        MarkPassed(976, true, true);
                                    }
                                    else
                                    {
                                        s = s + FailMessage(976, false);
                                    }
                                }
                                else
                                {
                                    s = s + FailMessage(977, false);
                                }
                                // count rises after the text-box checks, before the design and
                                // master checks.
                                count = count + 1;
                                // The design of slide 1 must contain one of four expected name
                                // fragments for 1039. That check adds no points itself, but only a
                                // match leads to the master scan and check 978.
                                if (SlideColorizer.FirstPresentation.Slides[1].Design.Name.ToString().Contains(StringTable.Decode(1181176)) || SlideColorizer.FirstPresentation.Slides[1].Design.Name.ToString().Contains(StringTable.Decode(1181221)) || (SlideColorizer.FirstPresentation.Slides[1].Design.Name.ToString().Contains(StringTable.Decode(1181234)) || SlideColorizer.FirstPresentation.Slides[1].Design.Name.ToString().Contains(StringTable.Decode(1179404))))
                                {
                                    MarkPassed(1039, true, true);
                                    found = false;
                                    // The master scan depends on AccessVersion. For one value it
                                    // walks every design's SlideMaster; for the other it walks
                                    // TitleMaster, falling back to SlideMaster. For any other
                                    // value no master is scanned, found stays false and 978 passes.
                                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                    {
                                        for (int designIndex = 1; designIndex <= SlideColorizer.FirstPresentation.Designs.Count; designIndex++)
                                        {
                                            // This name test reads slide 1's design on every pass,
                                            // not design designIndex, so either every design is scanned or
                                            // none is.
                                            if (SlideColorizer.FirstPresentation.Slides[1].Design.Name.ToString().Contains(StringTable.Decode(1181176)) || (SlideColorizer.FirstPresentation.Slides[1].Design.Name.ToString().Contains(StringTable.Decode(1181221)) || SlideColorizer.FirstPresentation.Slides[1].Design.Name.ToString().Contains(StringTable.Decode(1181234))))
                                            {
                                                if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                                                {
                                                    // On the first shape whose size cannot be read, the
                                                    // catch ends this design's scan with break. found
                                                    // keeps whatever earlier shapes set.
                                                    for (int c = 1; c <= SlideColorizer.FirstPresentation.Designs[designIndex].SlideMaster.Shapes.Count; c++)
                                                    {
                                                        try
                                                        {
                                                            // found is set when a master shape is about 60.25 by
                                                            // 15.375 points, within 2 points each way (for
                                                            // example, widths strictly between 58.25 and 62.25).
                                                            // Check 978 passes only when no scanned master holds
                                                            // such a shape, and it is worth two points.
                                                            if (System.Math.Abs(SlideColorizer.FirstPresentation.Designs[designIndex].SlideMaster.Shapes[c].Width - 60.25F) < 2)
                                                            {
                                                                if (System.Math.Abs(SlideColorizer.FirstPresentation.Designs[designIndex].SlideMaster.Shapes[c].Height - 15.375F) < 2)
                                                                {
                                                                    found = true;
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // The unflagged branch runs the same SlideMaster
                                                    // scan as the flagged one, so for this AccessVersion
                                                    // the flags do not change the result.
                                                    for (int c = 1; c <= SlideColorizer.FirstPresentation.Designs[designIndex].SlideMaster.Shapes.Count; c++)
                                                    {
                                                        try
                                                        {
                                                            if (System.Math.Abs(SlideColorizer.FirstPresentation.Designs[designIndex].SlideMaster.Shapes[c].Width - 60.25F) < 2)
                                                            {
                                                                if (System.Math.Abs(SlideColorizer.FirstPresentation.Designs[designIndex].SlideMaster.Shapes[c].Height - 15.375F) < 2)
                                                                {
                                                                    found = true;
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                                    {
                                        // num is reused here as the number of designs. Every
                                        // design index is visited, but the skip test reads only
                                        // slide 1's design name.
                                        num = SlideColorizer.FirstPresentation.Designs.Count;
                                        {
                                            int i = 1;
                                            for (; i <= num; i++)
                                            {

                                                if (!(SlideColorizer.FirstPresentation.Slides[1].Design.Name.ToString().Contains(StringTable.Decode(1181176)) || SlideColorizer.FirstPresentation.Slides[1].Design.Name.ToString().Contains(StringTable.Decode(1181221)) || (SlideColorizer.FirstPresentation.Slides[1].Design.Name.ToString().Contains(StringTable.Decode(1179404)) || SlideColorizer.FirstPresentation.Slides[1].Design.Name.ToString().Contains(StringTable.Decode(1181234)))))
                                                {
                                                    continue;
                                                }
                                                if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                                                {
                                                    // The master shape count is read once, outside any
                                                    // try. If reading TitleMaster throws here, the
                                                    // exception reaches the slide 1 catch, and the notes
                                                    // added there depend on count at that point.
                                                    int masterShapeCount = SlideColorizer.FirstPresentation.Designs[i].TitleMaster.Shapes.Count;
                                                    for (int c = 1; c <= masterShapeCount; c++)
                                                    {
                                                        try
                                                        {
                                                            if (System.Math.Abs(SlideColorizer.FirstPresentation.Designs[i].TitleMaster.Shapes[c].Width - 60.25F) < 2)
                                                            {
                                                                if (System.Math.Abs(SlideColorizer.FirstPresentation.Designs[i].TitleMaster.Shapes[c].Height - 15.375F) < 2)
                                                                {
                                                                    found = true;
                                                                }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            break;
                                                        }
                                                    }

                                                }
                                                else
                                                {
                                                    // In the unflagged branch, an exception from the
                                                    // TitleMaster read in the loop condition sends the
                                                    // scan to the SlideMaster loop. The inner catch
                                                    // already handles exceptions from single shape reads
                                                    // with break, so those do not trigger the fallback.
                                                    try
                                                    {
                                                        for (int c = 1; c <= SlideColorizer.FirstPresentation.Designs[i].TitleMaster.Shapes.Count; c++)
                                                        {
                                                            try
                                                            {
                                                                if (System.Math.Abs(SlideColorizer.FirstPresentation.Designs[i].TitleMaster.Shapes[c].Width - 60.25F) < 2)
                                                                {
                                                                    if (System.Math.Abs(SlideColorizer.FirstPresentation.Designs[i].TitleMaster.Shapes[c].Height - 15.375F) < 2)
                                                                    {
                                                                        found = true;
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        for (int c = 1; c <= SlideColorizer.FirstPresentation.Designs[i].SlideMaster.Shapes.Count; c++)
                                                        {
                                                            try
                                                            {
                                                                if (System.Math.Abs(SlideColorizer.FirstPresentation.Designs[i].SlideMaster.Shapes[c].Width - 60.25F) < 2)
                                                                {
                                                                    if (System.Math.Abs(SlideColorizer.FirstPresentation.Designs[i].SlideMaster.Shapes[c].Height - 15.375F) < 2)
                                                                    {
                                                                        found = true;
                                                                    }
                                                                }
                                                            }
                                                            catch
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (!found)
                                    {
                                        // Check 978 is worth two points. It passes when no scanned
                                        // master has a shape of the searched size.
                                        MarkPassed(978, true);
                                        score = score + 1;
                                        score = score + 1;
                                    }
                                    else
                                    {
                                        s = s + FailMessage(978, false);
                                    }
                                }
                                else if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                                {
                                    // When the design name does not match, a 1039 note is added
                                    // only if a flag is set. With no flags, a mismatch adds
                                    // neither points nor notes, and 978 is not evaluated.
                                    s = s + FailMessage(1039, false);
                                }

                                // count rises once more after the design stage, which is the last
                                // stage on slide 1.
                                count = count + 1;

                            }
                        }
                    }
                    catch
                    {
                        // Each branch notes the checks that come at or after the stage reached.
                        // For example, an exception during the flattening loop leaves count at 1,
                        // so 968 keeps its result and the ten later checks each get a note. For
                        // count above 3 the catch adds nothing.
                        if (count == 0)
                        {
                            s = s + FailMessage(968, false);
                            s = s + FailMessage(969, false);
                            s = s + FailMessage(970, false);
                            s = s + FailMessage(971, false);
                            s = s + FailMessage(973, false);
                            s = s + FailMessage(974, false);
                            s = s + FailMessage(975, false);
                            s = s + FailMessage(976, false);
                            s = s + FailMessage(977, false);
                            s = s + FailMessage(978, false);
                            s = s + FailMessage(1039, false);
                        }
                        else if (count == 1)
                        {
                            s = s + FailMessage(969, false);
                            s = s + FailMessage(970, false);
                            s = s + FailMessage(971, false);
                            s = s + FailMessage(973, false);
                            s = s + FailMessage(974, false);
                            s = s + FailMessage(975, false);
                            s = s + FailMessage(976, false);
                            s = s + FailMessage(977, false);
                            s = s + FailMessage(978, false);
                            s = s + FailMessage(1039, false);
                        }
                        else if (count == 2)
                        {
                            s = s + FailMessage(974, false);
                            s = s + FailMessage(975, false);
                            s = s + FailMessage(976, false);
                            s = s + FailMessage(977, false);
                            s = s + FailMessage(978, false);
                            s = s + FailMessage(1039, false);
                        }
                        else if (count == 3)
                        {
                            s = s + FailMessage(978, false);
                            s = s + FailMessage(1039, false);
                        }
                    }
                    try
                    {
                        // count is reset, so from here it tracks only the slide 2 stages: text and
                        // animation, the action button, and the design.
                        count = 0;
                        if (part == 0 || part == 2)
                        {
                            // Slide 2 checks. Without a second slide the section is skipped and
                            // adds no notes.
                            if (SlideColorizer.FirstPresentation.Slides.Count >= 2)
                            {
                                shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];

                                if (SlideColorizer.FirstPresentation.Slides.Count >= 2)
                                {
                                    // Collects the slide 2 shapes with non-empty text, the same
                                    // way as on slide 1.
                                    num = 0;
                                    {
                                        int i = 1;
                                        for (; i <= SlideColorizer.FirstPresentation.Slides[2].Shapes.Count; i++)
                                        {
                                            if (SlideColorizer.FirstPresentation.Slides[2].Shapes[i].HasTextFrame == MsoTriState.msoTrue)
                                            {
                                                if (SlideColorizer.FirstPresentation.Slides[2].Shapes[i].TextFrame.TextRange.Text != null)
                                                {
                                                    if (SlideColorizer.FirstPresentation.Slides[2].Shapes[i].TextFrame.TextRange.Text.ToString() != "")
                                                    {
                                                        num = num + 1;
                                                        Array.Resize(ref shapes, num + 1);
                                                        shapes[num] = SlideColorizer.FirstPresentation.Slides[2].Shapes[i];
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Exactly two text shapes are required. 983 adds no points,
                                    // and 980 to 982 are judged only when it passes.
                                    if (shapes.GetUpperBound(0) == 2)
                                    {
                                        MarkPassed(983, true);
                                        SortShapes(ref shapes, StringTable.Decode(26715));
                                        text = MaintenanceRunner.Replace(shapes[1].TextFrame.TextRange.Text.ToString(), Environment.NewLine, "", 1, -1, 1);
                                        text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                        // The first sorted text, with line breaks and spaces
                                        // removed, is accepted in any of three forms.
                                        if (text.ToLower() == StringTable.Decode(1181243).ToLower() || (text.ToLower() == StringTable.Decode(1181266).ToLower() || text.ToLower().Equals(StringTable.Decode(1181289))))
                                        {
                                            MarkPassed(980, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(980, false);
                                        }
                                        // The second text goes through MaintenanceRunner.CleanText
                                        // before line breaks and spaces are removed.
                                        text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[2].TextFrame.TextRange.Text.ToString(), false), Environment.NewLine, "", 1, -1, 1);
                                        text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                        if (text.ToLower() == StringTable.Decode(1181306).ToLower() || text.ToLower().Contains(StringTable.Decode(1181429)))
                                        {
                                            MarkPassed(981, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(981, false);
                                        }
                                        found = false;
                                        // The entry effect is compared with two raw values as
                                        // integers. The main sequence must hold more than two
                                        // effects, for example three. The first must end with dim
                                        // or no after-effect, and the second with none.
                                        if ((int)shapes[2].AnimationSettings.EntryEffect == 3332 || (int)shapes[2].AnimationSettings.EntryEffect == 3344)
                                        {
                                            if (SlideColorizer.FirstPresentation.Slides[2].TimeLine.MainSequence.Count > 2)
                                            {
                                                if (SlideColorizer.FirstPresentation.Slides[2].TimeLine.MainSequence[1].EffectInformation.AfterEffect == Microsoft.Office.Interop.PowerPoint.MsoAnimAfterEffect.msoAnimAfterEffectDim || SlideColorizer.FirstPresentation.Slides[2].TimeLine.MainSequence[1].EffectInformation.AfterEffect == Microsoft.Office.Interop.PowerPoint.MsoAnimAfterEffect.msoAnimAfterEffectNone)
                                                {
                                                    if (SlideColorizer.FirstPresentation.Slides[2].TimeLine.MainSequence[2].EffectInformation.AfterEffect == Microsoft.Office.Interop.PowerPoint.MsoAnimAfterEffect.msoAnimAfterEffectNone)
                                                    {
                                                        found = true;
                                                    }
                                                }
                                            }
                                        }
                                        if (found)
                                        {
                                            MarkPassed(982, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            // On failure, the name of the fly-from-bottom effect
                                            // from AnimationEffectName is passed to AddDetail
                                            // before the note. FailMessage gets true here, unlike
                                            // the plain notes.
                                            AddDetail(true, StringTable.Decode(175424), AnimationEffectName((int)Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectFlyFromBottom));
                                            s = s + FailMessage(982, true);
                                        }
                                    }
                                    else
                                    {
                                        s = s + FailMessage(983, false);
                                    }
                                    // count is 1 after the text and animation stage.
                                    count = count + 1;
                                    foundShape = null;
                                    {
                                        // The loop does not break, so with several forward or next
                                        // buttons foundShape ends as the last one in collection
                                        // order.
                                        int i = 1;
                                        for (; i <= SlideColorizer.FirstPresentation.Slides[2].Shapes.Count; i++)
                                        {
                                            if (SlideColorizer.FirstPresentation.Slides[2].Shapes[i].AutoShapeType == MsoAutoShapeType.msoShapeActionButtonForwardorNext)
                                            {
                                                foundShape = SlideColorizer.FirstPresentation.Slides[2].Shapes[i];
                                            }
                                        }
                                    }
                                    if (foundShape != null)
                                    {
                                        // Finding the button earns 985 one point. 984 then
                                        // compares the click hyperlink SubAddress with the
                                        // expected value, ignoring case, for a second point.
                                        MarkPassed(985, true);
                                        score = score + 1;
                                        if (foundShape.ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower() == StringTable.Decode(1181480).ToLower())
                                        {
                                            MarkPassed(984, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(984, false);
                                        }
                                    }
                                    else
                                    {
                                        s = s + FailMessage(985, false);
                                    }
                                    // count is 2 after the action button stage.
                                    count = count + 1;
                                    // Which design names are accepted depends on the flags. With
                                    // ShapeCheck or Export, the lowered name may equal either of
                                    // two strings or contain a fragment. With Shadow or Slide,
                                    // only the two equalities count. With no flag, two other names
                                    // are compared.
                                    if (ShapeCheckEnabled || ExportCheckEnabled)
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[2].Design.Name.ToString().ToLower() == StringTable.Decode(1179397) || SlideColorizer.FirstPresentation.Slides[2].Design.Name.ToString().ToLower() == StringTable.Decode(1179388) || (SlideColorizer.FirstPresentation.Slides[2].Design.Name.ToString().ToLower().Contains(StringTable.Decode(1179404))))
                                        {
                                            MarkPassed(986, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(986, false);
                                        }
                                    }
                                    else if (ShadowCheckEnabled || SlideCheckEnabled)
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[2].Design.Name.ToString().ToLower() == StringTable.Decode(1179397) || SlideColorizer.FirstPresentation.Slides[2].Design.Name.ToString().ToLower() == StringTable.Decode(1179388))
                                        {
                                            MarkPassed(986, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(986, false);
                                        }

                                    }
                                    else
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[2].Design.Name.ToLower() == StringTable.Decode(1181501) || SlideColorizer.FirstPresentation.Slides[2].Design.Name.ToLower() == StringTable.Decode(675510))
                                        {
                                            MarkPassed(986, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(986, false);
                                        }
                                    }
                                    // count is 3 after the design check, so an exception after
                                    // this point adds no notes.
                                    count = count + 1;

                                }
                            }
                        }
                    }
                    catch
                    {
                        // With count 0, all seven slide 2 checks are noted. With 1, the button and
                        // design checks 984 to 986 are noted, and with 3 only 986. Any other count
                        // adds no notes.
                        if (count == 0)
                        {
                            s = s + FailMessage(980, false);
                            s = s + FailMessage(981, false);
                            s = s + FailMessage(982, false);
                            s = s + FailMessage(983, false);
                            s = s + FailMessage(984, false);
                            s = s + FailMessage(985, false);
                            s = s + FailMessage(986, false);
                        }
                        else if (count == 1)
                        {
                            s = s + FailMessage(984, false);
                            s = s + FailMessage(985, false);
                            s = s + FailMessage(986, false);
                        }
                        else if (count == 3)
                        {
                            s = s + FailMessage(986, false);
                        }
                    }
                    try
                    {
                        // count is reset for slide 3, which has stages for the text, the chart,
                        // the navigation buttons and the design.
                        count = 0;
                        if (part == 0 || part == 3)
                        {
                            if (SlideColorizer.FirstPresentation.Slides.Count >= 3)
                            {
                                shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];

                                if (SlideColorizer.FirstPresentation.Slides.Count >= 3)
                                {
                                    num = 0;
                                    {
                                        int i = 1;
                                        // Unlike slides 1 and 2, the text is compared only with
                                        // the empty string here, with no null test first.
                                        for (; i <= SlideColorizer.FirstPresentation.Slides[3].Shapes.Count; i++)
                                        {
                                            if (SlideColorizer.FirstPresentation.Slides[3].Shapes[i].HasTextFrame == MsoTriState.msoTrue)
                                            {
                                                if (SlideColorizer.FirstPresentation.Slides[3].Shapes[i].TextFrame.TextRange.Text != "")
                                                {
                                                    num = num + 1;
                                                    Array.Resize(ref shapes, num + 1);
                                                    shapes[num] = SlideColorizer.FirstPresentation.Slides[3].Shapes[i];
                                                }
                                            }
                                        }
                                    }
                                    // Exactly one text shape is expected. 988 is worth one point,
                                    // and 987 checks its cleaned text for a second point.
                                    if (shapes.GetUpperBound(0) == 1)
                                    {
                                        MarkPassed(988, true);
                                        score = score + 1;
                                        text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[1].TextFrame.TextRange.Text.ToString(), false), Environment.NewLine, "", 1, -1, 1);
                                        text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                        if (text.ToLower() == StringTable.Decode(1181540).ToLower() || text.Contains(StringTable.Decode(1153258)))
                                        {
                                            MarkPassed(987, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(987, false);
                                        }
                                    }
                                    else
                                    {
                                        s = s + FailMessage(988, false);
                                    }
                                    // count is 1 once the text stage is done, so an exception in
                                    // the chart checks notes 996 onward but not 987 or 988.
                                    count = count + 1;
                                    foundShape = null;
                                    {
                                        int i = 1;
                                        for (; i <= SlideColorizer.FirstPresentation.Slides[3].Shapes.Count; i++)
                                        {
                                            // With no flag, the first embedded OLE object is
                                            // taken. With any flag, the first shape reporting
                                            // HasChart true is taken. break stops at the first
                                            // match in both cases.
                                            if (!ShadowCheckEnabled && !SlideCheckEnabled && !ShapeCheckEnabled && !ExportCheckEnabled)
                                            {
                                                if (SlideColorizer.FirstPresentation.Slides[3].Shapes[i].Type == Microsoft.Office.Core.MsoShapeType.msoEmbeddedOLEObject)
                                                {
                                                    foundShape = SlideColorizer.FirstPresentation.Slides[3].Shapes[i];
                                                    break;
                                                }
                                            }
                                            else if ((int)SlideColorizer.FirstPresentation.Slides[3].Shapes[i].HasChart == (int)MsoTriState.msoTrue)
                                            {
                                                foundShape = SlideColorizer.FirstPresentation.Slides[3].Shapes[i];
                                                break;

                                            }
                                        }
                                    }
                                    if (foundShape != null)
                                    {
                                        Microsoft.Office.Interop.PowerPoint.Chart chartPP = null;
                                        Microsoft.Office.Interop.Excel._Application Excel = null;
                                        Microsoft.Office.Interop.Excel.Workbook excelBook = null;
                                        Microsoft.Office.Interop.Excel.Chart chartExcel = null;

                                        // Check 999 uses the two-argument MarkPassed form but adds
                                        // no points. found is cleared so that it can later record
                                        // the result of CheckCriteria989To994.
                                        MarkPassed(999, true);
                                        found = false;
                                        if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                                        {
                                            chartPP = null;
                                            chartExcel = null;
                                            try
                                            {
                                                // With a flag set, the shape itself is cast to a
                                                // PowerPoint Chart. If the cast throws, Excel is
                                                // created through ProcessTextReader.CreateObject, a
                                                // workbook is added, and the shape is copied and
                                                // pasted into the first sheet, whose first shape's
                                                // chart is then read.
                                                chartPP = (Microsoft.Office.Interop.PowerPoint.Chart)foundShape;
                                            }
                                            catch
                                            {
                                                Excel = (Microsoft.Office.Interop.Excel._Application)ProcessTextReader.CreateObject(StringTable.Decode(276145));
                                                excelBook = Excel.Workbooks.Add();
                                                Microsoft.Office.Interop.Excel.Worksheet workSheet = (Microsoft.Office.Interop.Excel.Worksheet)excelBook.Sheets[1];

                                                try
                                                {
                                                    foundShape.Copy();
                                                    workSheet.Paste();

                                                    chartExcel = workSheet.Shapes.Item(1).Chart;


                                                }
                                                catch
                                                {
                                                    // If the copy or paste fails, the workbook is closed
                                                    // without saving and Excel quits. Excel stays
                                                    // non-null, so the cleanup below runs Close again
                                                    // inside a try that ignores errors. chartExcel stays
                                                    // null, so the six default 989 to 994 notes are
                                                    // added.
                                                    excelBook.Close(false);
                                                    Excel.Quit();
                                                }

                                            }
                                        }
                                        else
                                        {
                                            chartPP = null;
                                            try
                                            {
                                                // Without flags, the chart is taken from the OLE
                                                // object. If that cast fails, CheckCriteria989To994 inspects
                                                // the object itself. It receives s and score by
                                                // reference, so it adds its own notes and points.
                                                // Its result in found decides whether the six default
                                                // failure notes below are added.
                                                chartPP = (Microsoft.Office.Interop.PowerPoint.Chart)foundShape.OLEFormat.Object;
                                            }
                                            catch
                                            {
                                                found = false;
                                                found = DynamicCallSites.CheckCriteria989To994(foundShape.OLEFormat.Object, ref s, ref score);

                                            }
                                        }
                                        if (chartPP != null)
                                        {
                                            // Six chart checks, one point each: exactly two
                                            // series, a clustered-column first series, a
                                            // line-with-markers second series, a title, a legend
                                            // and a value-axis title. If the chart has one series,
                                            // SeriesCollection(2) throws, and the slide 3 catch
                                            // runs with count 1.
                                            if (((Microsoft.Office.Interop.PowerPoint.SeriesCollection)chartPP.SeriesCollection()).Count == 2)
                                            {
                                                MarkPassed(989, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(989, false);
                                            }
                                            if (((Microsoft.Office.Interop.PowerPoint.Series)chartPP.SeriesCollection(1)).ChartType == Microsoft.Office.Core.XlChartType.xlColumnClustered)
                                            {
                                                MarkPassed(990, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(990, false);
                                            }
                                            if (((Microsoft.Office.Interop.PowerPoint.Series)chartPP.SeriesCollection(2)).ChartType == Microsoft.Office.Core.XlChartType.xlLineMarkers)
                                            {
                                                MarkPassed(991, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(991, false);
                                            }
                                            if (chartPP.HasTitle)
                                            {
                                                MarkPassed(992, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(992, false);
                                            }
                                            if (chartPP.HasLegend)
                                            {
                                                MarkPassed(993, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(993, false);
                                            }
                                            // The flagged and unflagged branches run the same
                                            // test. When the value axis has no title, reading
                                            // AxisTitle throws, and the catch adds the 994 note.
                                            if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                                            {
                                                try
                                                {
                                                    if (((Microsoft.Office.Interop.PowerPoint.Axis)chartPP.Axes(Microsoft.Office.Interop.PowerPoint.XlAxisType.xlValue, Microsoft.Office.Interop.PowerPoint.XlAxisGroup.xlPrimary)).AxisTitle.Caption.ToString().ToLower() == StringTable.Decode(323441) || ((Microsoft.Office.Interop.PowerPoint.Axis)chartPP.Axes(Microsoft.Office.Interop.PowerPoint.XlAxisType.xlValue, Microsoft.Office.Interop.PowerPoint.XlAxisGroup.xlPrimary)).AxisTitle.Caption.ToString().ToLower() == StringTable.Decode(415909))
                                                    {
                                                        MarkPassed(994, true);
                                                        score = score + 1;
                                                    }
                                                    else
                                                    {
                                                        s = s + FailMessage(994, false);
                                                    }
                                                }
                                                catch
                                                {
                                                    s = s + FailMessage(994, false);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    if (((Microsoft.Office.Interop.PowerPoint.Axis)chartPP.Axes(Microsoft.Office.Interop.PowerPoint.XlAxisType.xlValue, Microsoft.Office.Interop.PowerPoint.XlAxisGroup.xlPrimary)).AxisTitle.Caption.ToString().ToLower() == StringTable.Decode(323441) || ((Microsoft.Office.Interop.PowerPoint.Axis)chartPP.Axes(Microsoft.Office.Interop.PowerPoint.XlAxisType.xlValue, Microsoft.Office.Interop.PowerPoint.XlAxisGroup.xlPrimary)).AxisTitle.Caption.ToString().ToLower() == StringTable.Decode(415909))
                                                    {
                                                        MarkPassed(994, true);
                                                        score = score + 1;
                                                    }
                                                    else
                                                    {
                                                        s = s + FailMessage(994, false);
                                                    }
                                                }
                                                catch
                                                {
                                                    s = s + FailMessage(994, false);
                                                }
                                            }
                                        }
                                        else if (chartExcel != null)
                                        {
                                            // The same six checks are repeated against the Excel
                                            // chart pasted from the shape, using the Excel interop
                                            // types.
                                            if (((Microsoft.Office.Interop.Excel.SeriesCollection)chartExcel.SeriesCollection()).Count == 2)
                                            {
                                                MarkPassed(989, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(989, false);
                                            }
                                            if (((Microsoft.Office.Interop.Excel.Series)chartExcel.SeriesCollection(1)).ChartType == Microsoft.Office.Interop.Excel.XlChartType.xlColumnClustered)
                                            {
                                                MarkPassed(990, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(990, false);
                                            }
                                            if (((Microsoft.Office.Interop.Excel.Series)chartExcel.SeriesCollection(2)).ChartType == Microsoft.Office.Interop.Excel.XlChartType.xlLineMarkers)
                                            {
                                                MarkPassed(991, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(991, false);
                                            }
                                            if (chartExcel.HasTitle)
                                            {
                                                MarkPassed(992, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(992, false);
                                            }
                                            if (chartExcel.HasLegend)
                                            {
                                                MarkPassed(993, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(993, false);
                                            }
                                            if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                                            {
                                                try
                                                {
                                                    if (((Microsoft.Office.Interop.Excel.Axis)chartExcel.Axes(Microsoft.Office.Interop.Excel.XlAxisType.xlValue, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary)).AxisTitle.Caption.ToString().ToLower() == StringTable.Decode(323441) || ((Microsoft.Office.Interop.Excel.Axis)chartExcel.Axes(Microsoft.Office.Interop.Excel.XlAxisType.xlValue, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary)).AxisTitle.Caption.ToString().ToLower() == StringTable.Decode(415909))
                                                    {
                                                        MarkPassed(994, true);
                                                        score = score + 1;
                                                    }
                                                    else
                                                    {
                                                        s = s + FailMessage(994, false);
                                                    }
                                                }
                                                catch
                                                {
                                                    s = s + FailMessage(994, false);
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    if (((Microsoft.Office.Interop.Excel.Axis)chartExcel.Axes(Microsoft.Office.Interop.Excel.XlAxisType.xlValue, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary)).AxisTitle.Caption.ToString().ToLower() == StringTable.Decode(323441) || ((Microsoft.Office.Interop.Excel.Axis)chartExcel.Axes(Microsoft.Office.Interop.Excel.XlAxisType.xlValue, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary)).AxisTitle.Caption.ToString().ToLower() == StringTable.Decode(415909))
                                                    {
                                                        MarkPassed(994, true);
                                                        score = score + 1;
                                                    }
                                                    else
                                                    {
                                                        s = s + FailMessage(994, false);
                                                    }
                                                }
                                                catch
                                                {
                                                    s = s + FailMessage(994, false);
                                                }
                                            }
                                        }
                                        else if (!found)
                                        {
                                            s = s + FailMessage(989, false);
                                            s = s + FailMessage(990, false);
                                            s = s + FailMessage(991, false);
                                            s = s + FailMessage(992, false);
                                            s = s + FailMessage(993, false);
                                            s = s + FailMessage(994, false);
                                        }
                                        try
                                        {
                                            // Excel is non-null only when the flagged cast failed.
                                            // Closing the workbook and quitting Excel releases the
                                            // session started above. Errors here are ignored.
                                            if (Excel != null)
                                            {
                                                excelBook.Close(false);
                                                Excel.Quit();
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        // With a flag set, either the cut or the horizontal blinds
                                        // entry effect passes 996. With no flag, only horizontal
                                        // blinds passes. The failure hint names the effect the
                                        // branch expects.
                                        if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                                        {
                                            if ((int)foundShape.AnimationSettings.EntryEffect == (int)Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectCut || (int)foundShape.AnimationSettings.EntryEffect == (int)Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectBlindsHorizontal)
                                            {
                                                MarkPassed(996, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                AddDetail(true, StringTable.Decode(175424), AnimationEffectName((int)Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectCut));
                                                s = s + FailMessage(996, true);
                                            }
                                        }
                                        else if ((int)foundShape.AnimationSettings.EntryEffect == (int)Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectBlindsHorizontal)
                                        {
                                            MarkPassed(996, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            AddDetail(true, StringTable.Decode(175424), AnimationEffectName((int)Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectBlindsHorizontal));
                                            s = s + FailMessage(996, true);
                                        }
                                        try
                                        {
                                            // Check 997 accepts a blinds first effect or an effect
                                            // built by chart series. With an empty main sequence,
                                            // MainSequence[1] throws, and the catch adds the note.
                                            if (SlideColorizer.FirstPresentation.Slides[3].TimeLine.MainSequence[1].EffectType == Microsoft.Office.Interop.PowerPoint.MsoAnimEffect.msoAnimEffectBlinds || SlideColorizer.FirstPresentation.Slides[3].TimeLine.MainSequence[1].EffectInformation.BuildByLevelEffect == Microsoft.Office.Interop.PowerPoint.MsoAnimateByLevel.msoAnimateChartBySeries)
                                            {
                                                MarkPassed(997, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(997, false);
                                            }
                                        }
                                        catch
                                        {
                                            s = s + FailMessage(997, false);
                                        }

                                    }
                                    else
                                    {
                                        s = s + FailMessage(999, false);
                                    }
                                    // count is 2 after the chart stage.
                                    count = count + 1;
                                    shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                                    num = 0;
                                    {
                                        int i = 1;
                                        // Collects back-or-previous and forward-or-next action
                                        // buttons from slide 3.
                                        for (; i <= SlideColorizer.FirstPresentation.Slides[3].Shapes.Count; i++)
                                        {
                                            if (SlideColorizer.FirstPresentation.Slides[3].Shapes[i].AutoShapeType == MsoAutoShapeType.msoShapeActionButtonBackorPrevious || SlideColorizer.FirstPresentation.Slides[3].Shapes[i].AutoShapeType == MsoAutoShapeType.msoShapeActionButtonForwardorNext)
                                            {
                                                num = num + 1;
                                                Array.Resize(ref shapes, num + 1);
                                                shapes[num] = SlideColorizer.FirstPresentation.Slides[3].Shapes[i];
                                            }
                                        }
                                    }
                                    // If any button is found, 1002 passes with no points. After
                                    // sorting by a different key, shapes[1] is judged by its type:
                                    // a back button against one SubAddress for 1000, any other
                                    // against another for 1001. A second button is then judged the
                                    // other way round.
                                    if (shapes.GetUpperBound(0) != 0)
                                    {
                                        MarkPassed(1002, true);
                                        SortShapes(ref shapes, StringTable.Decode(26632));
                                        if (shapes[1].AutoShapeType == MsoAutoShapeType.msoShapeActionButtonBackorPrevious)
                                        {
                                            if (shapes[1].ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower() == StringTable.Decode(1181605).ToLower())
                                            {
                                                MarkPassed(1000, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(1000, false);
                                            }
                                        }
                                        else if (shapes[1].ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower() == StringTable.Decode(1181480).ToLower())
                                        {
                                            MarkPassed(1001, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(1001, false);
                                        }
                                        // With only one button, just that button is judged. The
                                        // check for the missing button gets neither a pass nor a
                                        // note.
                                        if (shapes.GetUpperBound(0) > 1)
                                        {
                                            if (shapes[2].AutoShapeType == MsoAutoShapeType.msoShapeActionButtonForwardorNext)
                                            {
                                                if (shapes[2].ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower() == StringTable.Decode(1181480).ToLower())
                                                {
                                                    MarkPassed(1001, true);
                                                    score = score + 1;
                                                }
                                                else
                                                {
                                                    s = s + FailMessage(1001, false);
                                                }
                                            }
                                            else if (shapes[2].ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower() == StringTable.Decode(1181605).ToLower())
                                            {
                                                MarkPassed(1000, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(1000, false);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        s = s + FailMessage(1002, false);
                                    }
                                    // count is 3 after the button stage, and only the design check
                                    // remains.
                                    count = count + 1;

                                    if (ShapeCheckEnabled || ExportCheckEnabled)
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[3].Design.Name.ToString().ToLower() == StringTable.Decode(1179397) || SlideColorizer.FirstPresentation.Slides[3].Design.Name.ToString().ToLower().Contains(StringTable.Decode(1179404)) || SlideColorizer.FirstPresentation.Slides[3].Design.Name.ToString().ToLower() == StringTable.Decode(1179388))
                                        {
                                            MarkPassed(1003, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(1003, false);
                                        }
                                    }
                                    else if (ShadowCheckEnabled || SlideCheckEnabled)
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[3].Design.Name.ToString().ToLower() == StringTable.Decode(1179397) || SlideColorizer.FirstPresentation.Slides[3].Design.Name.ToString().ToLower() == StringTable.Decode(1179388))
                                        {
                                            MarkPassed(1003, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(1003, false);
                                        }
                                    }
                                    else
                                    {

                                        // The unflagged branch accepts a lowered name equal to the
                                        // lowered expected string, or the raw name equal to a
                                        // second string compared case-sensitively.
                                        if (SlideColorizer.FirstPresentation.Slides[3].Design.Name.ToString().ToLower() == StringTable.Decode(1181626).ToLower() || SlideColorizer.FirstPresentation.Slides[3].Design.Name == StringTable.Decode(1181221))
                                        {
                                            MarkPassed(1003, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(1003, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // count 0 notes all nine slide 3 checks. Count 1 starts at 996, count 2 at
                        // 1000, and any other value notes only 1003.
                        if (count == 0)
                        {
                            s = s + FailMessage(987, false);
                            s = s + FailMessage(988, false);
                            s = s + FailMessage(996, false);
                            s = s + FailMessage(997, false);
                            s = s + FailMessage(999, false);
                            s = s + FailMessage(1000, false);
                            s = s + FailMessage(1001, false);
                            s = s + FailMessage(1002, false);
                            s = s + FailMessage(1003, false);
                        }
                        else if (count == 1)
                        {
                            s = s + FailMessage(996, false);
                            s = s + FailMessage(997, false);
                            s = s + FailMessage(999, false);
                            s = s + FailMessage(1000, false);
                            s = s + FailMessage(1001, false);
                            s = s + FailMessage(1002, false);
                            s = s + FailMessage(1003, false);
                        }
                        else if (count == 2)
                        {
                            s = s + FailMessage(1000, false);
                            s = s + FailMessage(1001, false);
                            s = s + FailMessage(1002, false);
                            s = s + FailMessage(1003, false);
                        }
                        else
                        {
                            s = s + FailMessage(1003, false);
                        }
                    }
                    try
                    {
                        // count is reset for slide 4, which has stages for the title and design,
                        // the content boxes, then the shape names and navigation buttons.
                        count = 0;
                        if (part == 0 || part == 4)
                        {
                            if (SlideColorizer.FirstPresentation.Slides.Count >= 4)
                            {
                                shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                                if (SlideColorizer.FirstPresentation.Slides.Count >= 4)
                                {
                                    num = 0;
                                    {
                                        int i = 1;
                                        // Here every shape with a text frame is collected,
                                        // including those with empty text, unlike on slides 1 to
                                        // 3.
                                        for (; i <= SlideColorizer.FirstPresentation.Slides[4].Shapes.Count; i++)
                                        {
                                            if (SlideColorizer.FirstPresentation.Slides[4].Shapes[i].HasTextFrame == MsoTriState.msoTrue)
                                            {
                                                num = num + 1;
                                                Array.Resize(ref shapes, num + 1);
                                                shapes[num] = SlideColorizer.FirstPresentation.Slides[4].Shapes[i];
                                            }
                                        }
                                    }
                                    // If slide 4 has no text shapes, shapes[1] is out of range,
                                    // and the exception reaches the catch with count 0.
                                    SortShapes(ref shapes, StringTable.Decode(26715));
                                    // The first sorted text passes 1004 if it equals the expected
                                    // title ignoring case, or contains a fragment compared
                                    // case-sensitively.
                                    if (shapes[1].TextFrame.TextRange.Text.ToString().ToLower() == StringTable.Decode(1181665).ToLower() || shapes[1].TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(1181710)))
                                    {
                                        MarkPassed(1004, true);
                                        score = score + 1;
                                    }
                                    else
                                    {
                                        s = s + FailMessage(1004, false);
                                    }
                                    if (ShapeCheckEnabled || ExportCheckEnabled)
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[4].Design.Name.ToString().ToLower() == StringTable.Decode(1179397) || SlideColorizer.FirstPresentation.Slides[4].Design.Name.ToString().ToLower().Contains(StringTable.Decode(1179404)) || SlideColorizer.FirstPresentation.Slides[4].Design.Name.ToString().ToLower() == StringTable.Decode(1179388))
                                        {
                                            MarkPassed(1005, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(1005, false);
                                        }
                                    }
                                    else if (ShadowCheckEnabled || SlideCheckEnabled)
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[4].Design.Name.ToString().ToLower() == StringTable.Decode(1179397) || SlideColorizer.FirstPresentation.Slides[4].Design.Name.ToString().ToLower() == StringTable.Decode(1179388))
                                        {
                                            MarkPassed(1005, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(1005, false);
                                        }
                                    }
                                    else
                                    {

                                        if (SlideColorizer.FirstPresentation.Slides[4].Design.Name.ToString().ToLower() == StringTable.Decode(1181626).ToLower() || SlideColorizer.FirstPresentation.Slides[4].Design.Name.ToString() == StringTable.Decode(1181221))
                                        {
                                            MarkPassed(1005, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(1005, false);
                                        }
                                    }

                                    // count is 1 after the title and design checks.
                                    count = count + 1;

                                    shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                                    num = 0;
                                    {
                                        int i = 1;
                                        for (; i <= SlideColorizer.FirstPresentation.Slides[4].Shapes.Count; i++)
                                        {
                                            // A shape is collected when its name contains a
                                            // fragment (InStr above 0) or when it is a rectangle
                                            // or rounded-rectangle AutoShape. && binds tighter
                                            // than ||, so each type test pairs with its own
                                            // AutoShapeType test.
                                            if (MaintenanceRunner.InStr(1, DynamicCallSites.GetShapeName(SlideColorizer.FirstPresentation.Slides[4].Shapes[i]), StringTable.Decode(1182051)) > 0 || (SlideColorizer.FirstPresentation.Slides[4].Shapes[i].Type == MsoShapeType.msoAutoShape && SlideColorizer.FirstPresentation.Slides[4].Shapes[i].AutoShapeType == MsoAutoShapeType.msoShapeRectangle || SlideColorizer.FirstPresentation.Slides[4].Shapes[i].Type == MsoShapeType.msoAutoShape && SlideColorizer.FirstPresentation.Slides[4].Shapes[i].AutoShapeType == MsoAutoShapeType.msoShapeRoundedRectangle))
                                            {
                                                num = num + 1;
                                                Array.Resize(ref shapes, num + 1);
                                                shapes[num] = SlideColorizer.FirstPresentation.Slides[4].Shapes[i];
                                            }
                                        }
                                    }
                                    // Any collected box passes 1012 with no points. 1006 needs
                                    // exactly five for one point.
                                    if (MaintenanceRunner.UpperBound(shapes) > 0)
                                    {
                                        MarkPassed(1012, true);
                                        SortShapes(ref shapes, StringTable.Decode(26715));
                                        if (MaintenanceRunner.UpperBound(shapes) == 5)
                                        {
                                            MarkPassed(1006, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(1006, false);
                                        }
                                        // Each box present at indexes 1 to 5 adds one point for
                                        // existing and one more when its cleaned text matches. For
                                        // example, three boxes with matching text give six points
                                        // plus a 1006 note. 1010 and 1011 then get neither a pass
                                        // nor a note.
                                        if (MaintenanceRunner.UpperBound(shapes) >= 1)
                                        {
                                            score = score + 1;
                                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[1].TextFrame.TextRange.Text.ToString(), false), Environment.NewLine, "", 1, -1, 1);
                                            text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                            if (text.ToLower() == StringTable.Decode(1181725).ToLower() || text.Contains(StringTable.Decode(1182082)))
                                            {
                                                MarkPassed(1007, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(1007, false);
                                            }
                                        }
                                        if (MaintenanceRunner.UpperBound(shapes) >= 2)
                                        {
                                            score = score + 1;
                                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[2].TextFrame.TextRange.Text.ToString(), false), Environment.NewLine, "", 1, -1, 1);
                                            text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                            if (text.ToLower() == StringTable.Decode(1181762).ToLower() || text.Contains(StringTable.Decode(1182093)))
                                            {
                                                MarkPassed(1008, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(1008, false);
                                            }
                                        }
                                        if (MaintenanceRunner.UpperBound(shapes) >= 3)
                                        {
                                            score = score + 1;
                                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[3].TextFrame.TextRange.Text.ToString(), false), Environment.NewLine, "", 1, -1, 1);
                                            text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                            if (text.ToLower() == StringTable.Decode(1181795).ToLower() || text.Contains(StringTable.Decode(1182106)))
                                            {
                                                MarkPassed(1009, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(1009, false);
                                            }
                                        }
                                        if (MaintenanceRunner.UpperBound(shapes) >= 4)
                                        {
                                            score = score + 1;
                                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[4].TextFrame.TextRange.Text.ToString(), false), Environment.NewLine, "", 1, -1, 1);
                                            text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                            if (text.ToLower() == StringTable.Decode(1181848).ToLower() || text.Contains(StringTable.Decode(1182113)))
                                            {
                                                MarkPassed(1010, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(1010, false);
                                            }
                                        }
                                        if (MaintenanceRunner.UpperBound(shapes) >= 5)
                                        {
                                            score = score + 1;
                                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[5].TextFrame.TextRange.Text, false), Environment.NewLine, "", 1, -1, 1);
                                            text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(32), "", 1, -1, 1);
                                            if (text.ToLower() == StringTable.Decode(1181871).ToLower() || text.Contains(StringTable.Decode(1182124)))
                                            {
                                                MarkPassed(1011, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(1011, false);
                                            }
                                        }
                                        foundShape = null;
                                        // FindShape receives the presentation and foundShape by
                                        // reference along with a name string. foundShape is
                                        // cleared first so that a result can only come from this
                                        // call.
                                        FindShape(ref SlideColorizer.FirstPresentation, ref foundShape, StringTable.Decode(1182141));
                                    }
                                    else
                                    {
                                        s = s + FailMessage(1012, false);
                                    }
                                    // count is 2 after the content boxes, which leaves the name
                                    // checks and the buttons.
                                    count = count + 1;

                                    num = 0;
                                    k = 0;
                                    int forbiddenNameCount = 0;
                                    {
                                        int i = 1;
                                        for (; i <= SlideColorizer.FirstPresentation.Slides[4].Shapes.Count; i++)
                                        {
                                            // Shape names are lowered and matched exactly. num
                                            // counts shapes with either of two names, and 1014
                                            // needs exactly four of them for two points; on
                                            // failure the hint shows the count found. forbiddenNameCount counts a
                                            // name that must be absent for 1013. k counts a name
                                            // that must appear at least once for 1015.
                                            text = DynamicCallSites.GetShapeName(SlideColorizer.FirstPresentation.Slides[4].Shapes[i]).ToLower();
                                            if (text == StringTable.Decode(1182150).ToLower())
                                            {
                                                num = num + 1;
                                            }
                                            if (text == StringTable.Decode(331598).ToLower())
                                            {
                                                num = num + 1;
                                            }
                                            if (text == StringTable.Decode(331900).ToLower())
                                            {
                                                forbiddenNameCount = forbiddenNameCount + 1;
                                            }
                                            if (text == StringTable.Decode(331743).ToLower())
                                            {
                                                k = k + 1;
                                            }
                                        }
                                    }
                                    // Check 1013 uses the three-argument MarkPassed form and adds
                                    // no points.
                                    if (forbiddenNameCount == 0)
                                    {
                                        MarkPassed(1013, true, true);
                                    }
                                    else
                                    {
                                        s = s + FailMessage(1013, false);
                                    }
                                    if (num == 4)
                                    {
                                        MarkPassed(1014, true);
                                        score = score + 1;
                                        score = score + 1;
                                    }
                                    else
                                    {
                                        // The number of matching names found is passed to
                                        // AddDetail as text before the 1014 note.
                                        AddDetail(true, StringTable.Decode(175424), num.ToString());
                                        s = s + FailMessage(1014, true);
                                    }
                                    if (k > 0)
                                    {
                                        MarkPassed(1015, true);
                                        score = score + 1;
                                    }
                                    else
                                    {
                                        s = s + FailMessage(1015, false);
                                    }
                                    // Slide 4 buttons follow the same sorted back-then-forward
                                    // rule as slide 3, under checks 1016 to 1018, with the same
                                    // SubAddress strings.
                                    shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                                    num = 0;
                                    {
                                        int i = 1;
                                        for (; i <= SlideColorizer.FirstPresentation.Slides[4].Shapes.Count; i++)
                                        {
                                            if (SlideColorizer.FirstPresentation.Slides[4].Shapes[i].AutoShapeType == MsoAutoShapeType.msoShapeActionButtonBackorPrevious || SlideColorizer.FirstPresentation.Slides[4].Shapes[i].AutoShapeType == MsoAutoShapeType.msoShapeActionButtonForwardorNext)
                                            {
                                                num = num + 1;
                                                Array.Resize(ref shapes, num + 1);
                                                shapes[num] = SlideColorizer.FirstPresentation.Slides[4].Shapes[i];
                                            }
                                        }
                                    }
                                    if (MaintenanceRunner.UpperBound(shapes) != 0)
                                    {
                                        MarkPassed(1018, true);
                                        SortShapes(ref shapes, StringTable.Decode(26632));
                                        if (shapes[1].AutoShapeType == MsoAutoShapeType.msoShapeActionButtonBackorPrevious)
                                        {
                                            if (shapes[1].ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower() == StringTable.Decode(1181605).ToLower())
                                            {
                                                MarkPassed(1016, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(1016, false);
                                            }
                                        }
                                        else if (shapes[1].ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower() == StringTable.Decode(1181480).ToLower())
                                        {
                                            MarkPassed(1017, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(1017, false);
                                        }
                                        if (shapes.GetUpperBound(0) > 1)
                                        {
                                            if (shapes[2].AutoShapeType == MsoAutoShapeType.msoShapeActionButtonForwardorNext)
                                            {
                                                if (shapes[2].ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower() == StringTable.Decode(1181480).ToLower())
                                                {
                                                    MarkPassed(1017, true);
                                                    score = score + 1;
                                                }
                                                else
                                                {
                                                    s = s + FailMessage(1017, false);
                                                }
                                            }
                                            else if (shapes[2].ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower() == StringTable.Decode(1181605).ToLower())
                                            {
                                                MarkPassed(1016, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(1016, false);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        s = s + FailMessage(1018, false);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // count 0 notes the slide 4 checks from the title on, and count 1 starts
                        // at the design check. Count 2 notes only the shape-name and button checks
                        // 1015 to 1018. Any other value adds nothing.
                        if (count == 0)
                        {
                            s = s + FailMessage(1004, false);
                            s = s + FailMessage(1005, false);
                            s = s + FailMessage(1005, false);
                            s = s + FailMessage(1005, false);
                            s = s + FailMessage(1007, false);
                            s = s + FailMessage(1008, false);
                            s = s + FailMessage(1009, false);
                            s = s + FailMessage(1010, false);
                            s = s + FailMessage(1011, false);
                            s = s + FailMessage(1012, false);
                            s = s + FailMessage(1015, false);
                            s = s + FailMessage(1016, false);
                            s = s + FailMessage(1017, false);
                            s = s + FailMessage(1018, false);
                        }
                        else if (count == 1)
                        {
                            s = s + FailMessage(1005, false);
                            s = s + FailMessage(1007, false);
                            s = s + FailMessage(1008, false);
                            s = s + FailMessage(1009, false);
                            s = s + FailMessage(1010, false);
                            s = s + FailMessage(1011, false);
                            s = s + FailMessage(1012, false);
                            s = s + FailMessage(1015, false);
                            s = s + FailMessage(1016, false);
                            s = s + FailMessage(1017, false);
                            s = s + FailMessage(1018, false);
                        }
                        else if (count == 2)
                        {
                            s = s + FailMessage(1015, false);
                            s = s + FailMessage(1016, false);
                            s = s + FailMessage(1017, false);
                            s = s + FailMessage(1018, false);
                        }
                    }

                    // Slide 5 has no try block of its own. An exception here that the per-shape
                    // catches miss goes to the outermost catch. That catch ends grading, keeps the
                    // points counted so far and adds no slide 5 notes.
                    if (part == 0 || part == 5)
                    {
                        if (SlideColorizer.FirstPresentation.Slides.Count >= 5)
                        {
                            shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                            if (SlideColorizer.FirstPresentation.Slides.Count >= 5)
                            {
                                num = 0;
                                {
                                    int i = 1;
                                    for (; i <= SlideColorizer.FirstPresentation.Slides[5].Shapes.Count; i++)
                                    {
                                        // A shape whose HasTextFrame read throws is skipped, and
                                        // the loop goes on to the next shape.
                                        try
                                        {
                                            if (SlideColorizer.FirstPresentation.Slides[5].Shapes[i].HasTextFrame == MsoTriState.msoTrue)
                                            {
                                                num = num + 1;
                                                Array.Resize(ref shapes, num + 1);
                                                shapes[num] = SlideColorizer.FirstPresentation.Slides[5].Shapes[i];
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                // With no text shapes on slide 5, shapes[1] is out of range, and
                                // the exception ends grading through the outermost catch.
                                SortShapes(ref shapes, StringTable.Decode(26715));
                                // The title passes 1019 if its lowered text equals the lowered
                                // first string, or its raw text equals the second string
                                // case-sensitively.
                                if (shapes[1].TextFrame.TextRange.Text.ToLower() == StringTable.Decode(230406).ToLower() || shapes[1].TextFrame.TextRange.Text == StringTable.Decode(230423))
                                {
                                    MarkPassed(1019, true);
                                    score = score + 1;
                                }
                                else
                                {
                                    s = s + FailMessage(1019, false);
                                }
                                // The design check for 1020 follows the same three flag branches
                                // as on slides 2 to 4.
                                if (ShapeCheckEnabled || ExportCheckEnabled)
                                {
                                    if (SlideColorizer.FirstPresentation.Slides[5].Design.Name.ToString().ToLower().Contains(StringTable.Decode(1179404)) || SlideColorizer.FirstPresentation.Slides[5].Design.Name.ToString().ToLower() == StringTable.Decode(1179397) || SlideColorizer.FirstPresentation.Slides[5].Design.Name.ToString().ToLower() == StringTable.Decode(1179388))
                                    {
                                        MarkPassed(1020, true);
                                        score = score + 1;
                                    }
                                    else
                                    {
                                        s = s + FailMessage(1020, false);
                                    }
                                }
                                else if (ShadowCheckEnabled || SlideCheckEnabled)
                                {
                                    if (SlideColorizer.FirstPresentation.Slides[5].Design.Name.ToString().ToLower() == StringTable.Decode(1179397) || SlideColorizer.FirstPresentation.Slides[5].Design.Name.ToString().ToLower() == StringTable.Decode(1179388))
                                    {
                                        MarkPassed(1020, true);
                                        score = score + 1;
                                    }
                                    else
                                    {
                                        s = s + FailMessage(1020, false);
                                    }
                                }
                                else
                                {
                                    if (SlideColorizer.FirstPresentation.Slides[5].Design.Name.ToString().ToLower() == StringTable.Decode(1181626).ToLower() || SlideColorizer.FirstPresentation.Slides[5].Design.Name.ToString() == StringTable.Decode(1181221))
                                    {
                                        MarkPassed(1020, true);
                                        score = score + 1;
                                    }
                                    else
                                    {
                                        s = s + FailMessage(1020, false);
                                    }
                                }
                                shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                                num = 0;
                                {
                                    int i = 1;
                                    for (; i <= SlideColorizer.FirstPresentation.Slides[5].Shapes.Count; i++)
                                    {
                                        try
                                        {
                                            // Collects linked OLE objects. Check 1022, which adds
                                            // no points, passes if at least one is present.
                                            if (SlideColorizer.FirstPresentation.Slides[5].Shapes[i].Type == MsoShapeType.msoLinkedOLEObject)
                                            {
                                                num = num + 1;
                                                Array.Resize(ref shapes, num + 1);
                                                shapes[num] = SlideColorizer.FirstPresentation.Slides[5].Shapes[i];
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                if (MaintenanceRunner.UpperBound(shapes) > 0)
                                {
                                    MarkPassed(1022, true, true);
                                    try
                                    {
                                        SortShapes(ref shapes, StringTable.Decode(26715));
                                        if (MaintenanceRunner.UpperBound(shapes) > 0)
                                        {
                                            // After sorting, the first linked object's
                                            // SourceFullName must equal, ignoring case, one of
                                            // four paths built from DatabasePath. If the link data
                                            // cannot be read, the exception is swallowed and 1021
                                            // gets neither a pass nor a note.
                                            if (shapes[1].LinkFormat.SourceFullName.ToString().ToLower() == (StateHolder.DatabasePath + StringTable.Decode(1182161)).ToLower() || shapes[1].LinkFormat.SourceFullName.ToString().ToLower() == (StateHolder.DatabasePath + StringTable.Decode(1182288)).ToLower() || shapes[1].LinkFormat.SourceFullName.ToString().ToLower() == (StateHolder.DatabasePath + StringTable.Decode(1182418)).ToLower() || shapes[1].LinkFormat.SourceFullName.ToString().ToLower() == (StateHolder.DatabasePath + StringTable.Decode(1182521)).ToLower())
                                            {
                                                MarkPassed(1021, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(1021, false);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    // With no linked object, 1021 is marked with the
                                    // three-argument form and 1022 is noted.
                                    MarkPassed(1021, true, true);
                                    s = s + FailMessage(1022, false);
                                }
                                shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                                num = 0;
                                {
                                    int i = 1;
                                    for (; i <= SlideColorizer.FirstPresentation.Slides[5].Shapes.Count; i++)
                                    {
                                        // With no flag, embedded and linked OLE objects are both
                                        // counted. With any flag, chart shapes and linked OLE
                                        // objects are counted. 1023 needs exactly two, for example
                                        // one linked object plus one embedded chart.
                                        if (!ShadowCheckEnabled && !SlideCheckEnabled && !ShapeCheckEnabled && !ExportCheckEnabled)
                                        {
                                            try
                                            {
                                                if (SlideColorizer.FirstPresentation.Slides[5].Shapes[i].Type == MsoShapeType.msoEmbeddedOLEObject)
                                                {
                                                    num = num + 1;
                                                    Array.Resize(ref shapes, num + 1);
                                                    shapes[num] = SlideColorizer.FirstPresentation.Slides[5].Shapes[i];
                                                }
                                            }
                                            catch
                                            {
                                            }
                                            if (SlideColorizer.FirstPresentation.Slides[5].Shapes[i].Type == MsoShapeType.msoLinkedOLEObject)
                                            {
                                                try
                                                {
                                                    num = num + 1;
                                                    Array.Resize(ref shapes, num + 1);
                                                    shapes[num] = SlideColorizer.FirstPresentation.Slides[5].Shapes[i];
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if ((int)SlideColorizer.FirstPresentation.Slides[5].Shapes[i].HasChart == (int)MsoTriState.msoTrue)
                                            {
                                                num = num + 1;
                                                Array.Resize(ref shapes, num + 1);
                                                shapes[num] = SlideColorizer.FirstPresentation.Slides[5].Shapes[i];
                                            }
                                            if (SlideColorizer.FirstPresentation.Slides[5].Shapes[i].Type == MsoShapeType.msoLinkedOLEObject)
                                            {
                                                try
                                                {
                                                    num = num + 1;
                                                    Array.Resize(ref shapes, num + 1);
                                                    shapes[num] = SlideColorizer.FirstPresentation.Slides[5].Shapes[i];
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                                if (MaintenanceRunner.UpperBound(shapes) == 2)
                                {
                                    MarkPassed(1023, true);
                                    score = score + 1;
                                }
                                else
                                {
                                    s = s + FailMessage(1023, false);
                                }
                                shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                                num = 0;
                                {
                                    int i = 1;
                                    for (; i <= SlideColorizer.FirstPresentation.Slides[5].Shapes.Count; i++)
                                    {
                                        try
                                        {
                                            // Collects home and back-or-previous action buttons.
                                            // Shapes whose AutoShapeType read throws are skipped.
                                            if (SlideColorizer.FirstPresentation.Slides[5].Shapes[i].AutoShapeType == MsoAutoShapeType.msoShapeActionButtonHome || SlideColorizer.FirstPresentation.Slides[5].Shapes[i].AutoShapeType == MsoAutoShapeType.msoShapeActionButtonBackorPrevious)
                                            {
                                                num = num + 1;
                                                Array.Resize(ref shapes, num + 1);
                                                shapes[num] = SlideColorizer.FirstPresentation.Slides[5].Shapes[i];
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                if (MaintenanceRunner.UpperBound(shapes) != 0)
                                {
                                    MarkPassed(1026, true);
                                    SortShapes(ref shapes, StringTable.Decode(26632));
                                    // Same pairing rule as the other slides. A back button is
                                    // tested against the previous-slide SubAddress for 1024, and
                                    // any other shape against the home SubAddress for 1025. A
                                    // second button is tested the other way round.
                                    if (shapes[1].AutoShapeType == MsoAutoShapeType.msoShapeActionButtonBackorPrevious)
                                    {
                                        if (shapes[1].ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower() == StringTable.Decode(1181605).ToLower())
                                        {
                                            MarkPassed(1024, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(1024, false);
                                        }
                                    }
                                    else if (shapes[1].ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower() == StringTable.Decode(1182626).ToLower())
                                    {
                                        MarkPassed(1025, true);
                                        score = score + 1;
                                    }
                                    else
                                    {
                                        s = s + FailMessage(1025, false);
                                    }
                                    if (shapes.GetUpperBound(0) > 1)
                                    {
                                        if (shapes[2].AutoShapeType == MsoAutoShapeType.msoShapeActionButtonHome)
                                        {
                                            if (shapes[2].ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower() == StringTable.Decode(1182626).ToLower())
                                            {
                                                MarkPassed(1025, true);
                                                score = score + 1;
                                            }
                                            else
                                            {
                                                s = s + FailMessage(1025, false);
                                            }
                                        }
                                        else if (shapes[2].ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower() == StringTable.Decode(1181605).ToLower())
                                        {
                                            MarkPassed(1024, true);
                                            score = score + 1;
                                        }
                                        else
                                        {
                                            s = s + FailMessage(1024, false);
                                        }
                                    }
                                }
                                else
                                {
                                    s = s + FailMessage(1026, false);
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Any exception that no slide section catches ends all grading here. This
                    // includes exceptions from SaveCopyAs and anything on slide 5. The notes
                    // gathered so far are finalized, and score keeps the points already counted.
                    s = MaintenanceRunner.FinalizeErrors(s, ref MaintenanceRunner.SharedFlags);
                }
            }
            else
            {
                // Reached only when every open attempt left FirstPresentation null.
                s = s + FailMessage(2508, false);
            }
            if (SlideColorizer.FirstPresentation != null)
            {
                // The graded presentation is closed without a save here, and a different file,
                // with the same flag-based suffix, is then opened into FirstPresentation.
                SlideColorizer.FirstPresentation.Close();
            }
            SlideColorizer.FirstPresentation = null;
            OpenPresentation(ref SlideColorizer.FirstPresentation, StateHolder.DatabasePath + StringTable.Decode(1180827) + MaintenanceRunner.Choose(ShadowCheckEnabled || SlideCheckEnabled || (ShapeCheckEnabled || ExportCheckEnabled), StringTable.Decode(367282), ""));
            // A cancelled run scores 0, whatever was counted.
            if (SlideColorizer.State.IsCancelled)
            {
                score = 0;
            }
            try
            {
                // int.Parse runs before WriteValue is called, so if ProcessTextReader.Content is
                // not a whole number, the FormatException is swallowed and no value is written.
                RegistryHelper.WriteValue(StringTable.Decode(93165) + SlideColorizer.Label + StringTable.Decode(1153445), StringTable.Decode(1180890), int.Parse(ProcessTextReader.Content));
            }
            catch
            {
            }
            // The report or print path runs when Kind2 equals the expected value or the run is in
            // batch mode.
            if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
            {
                // With no failure notes and no cancellation, score is replaced by the stored entry
                // score at ResultIndex. The message is just that number, because s is empty; a
                // score of 7 is sent as "7". The method returns the score if Report returns true,
                // and 0 otherwise.
                if (s == "" && !SlideColorizer.State.IsCancelled)
                {
                    MaintenanceRunner.CloseOfficeSessions();
                    score = DynamicBinder.Entries[StateHolder.ResultIndex].Score;
                    if (ResultReporter.Report(questionIndex, score, score.ToString() + s))
                    {
                        return score;
                    }
                    return 0;
                }
                s = MaintenanceRunner.FinalizeErrors(s, ref MaintenanceRunner.SharedFlags);
                object application = SlideColorizer.PowerPointApp;
                object presentation = SlideColorizer.FirstPresentation;
                // The PowerPoint application and presentation are passed as object references,
                // together with the notes and score. After this, execution goes on to the final
                // lines as well.
                MaintenanceRunner.PrintDocument(ref application, ref presentation, s, score, true, true);
                MaintenanceRunner.CloseOfficeSessions();
            }
            // Every path that did not return earlier ends here. The notes go through
            // FinalizeErrors, the Office sessions are closed, and the counted score is returned,
            // or 0 after cancellation.
            s = MaintenanceRunner.FinalizeErrors(s, ref MaintenanceRunner.SharedFlags);
            MaintenanceRunner.CloseOfficeSessions();
            return score;
        }

    }
}
