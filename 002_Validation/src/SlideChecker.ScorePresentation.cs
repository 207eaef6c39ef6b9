/*
 * Grades a PowerPoint exercise by inspecting the presentation held in
 * SlideColorizer.ActivePresentation through COM interop, adding one point per satisfied check and
 * recording each one by finding number with Diagnostics2.FindingRecorder.Record. It first looks
 * for particular windows, then reattaches to or relaunches PowerPoint if the cached presentation
 * no longer answers. Next it checks presentation-wide settings and walks every slide for per-slide
 * checks. Finally it closes the presentation, quits PowerPoint and extracts the saved package into
 * the output folder. Nearly every check sits in its own try/catch, so a failing COM call costs
 * only the points inside that block.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Microsoft.Office.Interop.PowerPoint;
using msoTriState = Microsoft.Office.Core.MsoTriState;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
namespace Validation
{
    internal partial class SlideChecker {
/// <summary>
/// Returns the points earned for questionId, which is passed to every FindingRecorder.Record call
/// and to ResultReporter.Report. If Report returns true, the score stored at
/// DynamicBinder.Entries[StateHolder.ResultIndex] is returned instead of the local count. The
/// method relies on shared state from StateHolder (AccessVersion, DatabasePath, OutputFolder) and
/// on SlideColorizer's application and presentation references, which it may replace.
/// </summary>
public static int ScorePresentation(int questionId)
        {
            // Set only when PrintJob.Find matches the expected job; at the end it decides whether
            // PrintDocument is called.
            bool printed = false;
            int score = 0;
            // firstId first holds a registry number and is later reset to hold the slide ID of the
            // first slide with the custom-show title; secondId holds the ID of a later slide with
            // that same title.
            int firstId = 0;
            int secondId = 0;
            // Counts slides whose IDs match entries 2, 3 and 4 of the named show; finding 23 needs
            // exactly 3.
            int matchedSlides = 0;
            string regValue = "";
            // Becomes true when any slide's third shape equals answers entry 2; finding 2 is
            // awarded only when this stays false.
            bool titleFound = false;
            // Expected values keyed by StateHolder.AccessVersion; rebuilt twice below with
            // different contents, so each lookup uses whichever table was assigned last.
            Dictionary<string, object[]> answers = new Dictionary<string, object[]>();
            List<string> names = new List<string>();
            // Window captions to look for; the list object is reused later for other accepted
            // values.
            names.Add(StringTable.Decode(1193647));
            names.Add(StringTable.Decode(1193714));
            names.Add(StringTable.Decode(1193771));
            object[] slideIds;
            try
            {
                // At most one point comes from this loop, because both branches break on the first
                // caption that LocateWindow reports with a result above zero.
                foreach (string name in names)
                {
                    if (LayoutManager.LocateWindow("", name, true) > 0)
                    {
                        score++;
                        // Recorded before the close attempt, so finding 30 stands even if closing
                        // the window throws.
                        Diagnostics2.FindingRecorder.Record(questionId, 30, true);
                        // If the presentation's first window carries the matched caption it is
                        // closed; otherwise the window is left alone.
                        if ((SlideColorizer.ActivePresentation as PowerPoint._Presentation).Windows[1].Caption.Contains(name))
                        {
                            (SlideColorizer.ActivePresentation as PowerPoint._Presentation).Windows[1].Close();
                            // Stopping here keeps later captions from being counted after a match.
                            break;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            catch
            {
            }

            // Reading FullName probes whether the cached presentation reference still answers;
            // only an exception here starts the recovery below. A null reference skips the probe,
            // and the later checks then fail one by one inside their catches.
            try
            {
                if (SlideColorizer.ActivePresentation != null)
                {
                    bool alive = (SlideColorizer.ActivePresentation as PowerPoint._Presentation).FullName != "";
                }
            }
            catch
            {
                try
                {
                    // Marshal.GetActiveObject returns the instance registered in the Running
                    // Object Table and throws if none is registered, which falls through to the
                    // relaunch path.
                    Microsoft.Office.Interop.PowerPoint.Application app = (Microsoft.Office.Interop.PowerPoint.Application)System.Runtime.InteropServices.Marshal.GetActiveObject(StringTable.Decode(753505));
                    try
                    {
                        // Replaces the shared presentation reference, so every later check reads
                        // the running instance's active presentation.
                        SlideColorizer.ActivePresentation = (app as PowerPoint._Application).ActivePresentation;
                    }
                    catch
                    {
                        throw;
                    }
                }
                catch
                {
                    // Last resort: kill the process, start PowerPoint again and open the file at
                    // DatabasePath plus the decoded name. The Open arguments are ReadOnly false,
                    // Untitled false, WithWindow true. Any failure here is swallowed, and later
                    // checks simply score nothing.
                    try
                    {
                        MaintenanceRunner.CloseProcess(StringTable.Decode(714049));
                        SlideColorizer.LaunchPowerPoint();
                        SlideColorizer.ActivePresentation = (SlideColorizer.PowerPointApp as PowerPoint._Application).Presentations.Open(StateHolder.DatabasePath + StringTable.Decode(1192638), msoTriState.msoFalse, msoTriState.msoFalse, msoTriState.msoTrue);
                    }
                    catch
                    {
                    }
                }
            }
            try
            {
                // Finding 29 is awarded when the open presentation's full path equals the expected
                // saved path, or otherwise when a file at that path exists and was created close
                // to the test start.
                if ((SlideColorizer.ActivePresentation as PowerPoint._Presentation).FullName == StateHolder.DatabasePath + StringTable.Decode(1193828))
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(questionId, 29, true);
                }
                else
                {
                    try
                    {
                        if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(1193828)))
                        {
                            // DateTime ticks are 100 ns, so 36,000,000,000 ticks is 3,600 seconds.
                            // A file created within one hour before or after GetTestStartTime
                            // passes, for example 40 minutes after the start.
                            if (Math.Abs(System.IO.File.GetCreationTime(StateHolder.DatabasePath + StringTable.Decode(1193828)).Ticks - MaintenanceRunner.GetTestStartTime().Ticks) <= 36000000000L)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(questionId, 29, true);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            try
            {
                // The Final flag is read before it is cleared, so this order matters: clearing
                // first would always lose finding 28. The flag is set to false whether or not the
                // point was given.
                if ((SlideColorizer.ActivePresentation as PowerPoint._Presentation).Final)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(questionId, 28, true);
                }

                (SlideColorizer.ActivePresentation as PowerPoint._Presentation).Final = false;
            }
            catch
            {
            }

            // One expected print-job name per version. An AccessVersion missing from the keys
            // makes the indexer throw KeyNotFoundException, which the catch below turns into a
            // lost point.
            answers = new Dictionary<string, object[]>()
            {
                {
                    StringTable.Decode(1986), new string[]
                        {
                        StringTable.Decode(1193869)
                        }
                },
                {
                    StringTable.Decode(36425), new string[]
                        {
                        StringTable.Decode(1193916)
                        }
                },
                {
                    StringTable.Decode(2416), new string[]
                        {
                        StringTable.Decode(1193916)
                        }
                },
                {
                    StringTable.Decode(17179), new string[]
                        {
                        StringTable.Decode(1193965)
                        }
                }
            };
            try
            {
                // Clears PrintJob's state before searching, so a match from an earlier call cannot
                // count here.
                PrintJob.ResetState();
                if (PrintJob.Find(answers[StateHolder.AccessVersion][0].ToString(), "", "", "", "", ""))
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(questionId, 26, true);
                    // Suppresses the fallback PrintDocument call at the end.
                    printed = true;
                }
            }
            catch
            {
            }

            try
            {
                // Finding 25 needs landscape notes pages, that is, horizontal notes orientation.
                if ((SlideColorizer.ActivePresentation as PowerPoint._Presentation).PageSetup.NotesOrientation == Microsoft.Office.Core.MsoOrientation.msoOrientationHorizontal)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(questionId, 25, true);
                }
            }
            catch
            {
            }

            try
            {
                // Finding 24 needs portrait slides, that is, vertical slide orientation.
                if ((SlideColorizer.ActivePresentation as PowerPoint._Presentation).PageSetup.SlideOrientation == Microsoft.Office.Core.MsoOrientation.msoOrientationVertical)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(questionId, 24, true);
                }
            }
            catch
            {
            }

            // An empty array rather than null: if the named show is missing, each later
            // slideIds[n] lookup throws IndexOutOfRangeException inside its own catch and simply
            // matches nothing.
            slideIds = new object[0];
            try
            {
                // SlideIDs of the custom show whose name is the same decoded string that is later
                // compared with slide titles. The COM array is copied into a plain object[] sized
                // by its upper bound.
                Array ids = (Array)((SlideColorizer.ActivePresentation as PowerPoint._Presentation).SlideShowSettings.NamedSlideShows[StringTable.Decode(92486)].SlideIDs);
                object[] copied = new object[ids.GetUpperBound(0) + 1];
                // With a zero-based array of five IDs, the upper bound is 4, copied has length 5,
                // and indices 0 to 4 are filled.
                for (int i = ids.GetLowerBound(0); i <= ids.GetUpperBound(0); i++)
                {
                    copied[i] = ids.GetValue(i);
                }
                slideIds = copied;
            }
            catch
            {
            }

            try
            {
                // Finding 22 checks that the first window is in black-and-white view.
                if ((SlideColorizer.ActivePresentation as PowerPoint._Presentation).Windows[1].BlackAndWhite == msoTriState.msoTrue)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(questionId, 22, true);
                }
            }
            catch
            {
            }

            // Two accepted values for the registry string read below.
            names = new List<string>();
            names.Add(StringTable.Decode(643872));
            names.Add(StringTable.Decode(643861));
            try
            {
                // firstId is borrowed here for a registry number. The point needs that number to
                // equal 6 and the second value to be one of the two accepted strings. This is why
                // firstId is reset to 0 before the slide loop.
                firstId = RegistryHelper.ReadValue(StringTable.Decode(1194080), StringTable.Decode(1163396), StateHolder.UseSecureMode);
                regValue = RegistryHelper.ReadValue(StringTable.Decode(1163518), StringTable.Decode(1163637));
                if (firstId == 6)
                {
                    if (names.Contains(regValue))
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(questionId, 21, true);
                    }
                }
            }
            catch
            {
            }

            try
            {
                // Font sizes of the first shape on the slide master and on the title master. Body
                // text passes within 1 of 20.6 or 10.13, or at exactly 33. The title passes within
                // 1 of 25 or 10.13, or at exactly 40. Example: body 21 (off by 0.4) and title 24.5
                // (off by 0.5) earn finding 20.
                float bodySize = (float)(SlideColorizer.ActivePresentation as PowerPoint._Presentation).SlideMaster.Shapes[(object)1].TextFrame.TextRange.Font.Size;
                float titleSize = (float)(SlideColorizer.ActivePresentation as PowerPoint._Presentation).TitleMaster.Shapes[(object)1].TextFrame.TextRange.Font.Size;
                if (Math.Abs(bodySize - 20.6) < 1 || (Math.Abs(bodySize - 10.13) < 1 || bodySize == 33F))
                {
                    if (Math.Abs(titleSize - 25F) < 1F || Math.Abs(titleSize - 10.13) < 1 || titleSize == 40F)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(questionId, 20, true);
                    }
                }
            }
            catch
            {
                // Runs only if the shape-1 reads threw. It retries with the second shape on each
                // master, and this narrower test has no 10.13 alternative.
                try
                {
                    float bodySize2 = (float)(SlideColorizer.ActivePresentation as PowerPoint._Presentation).SlideMaster.Shapes[(object)2].TextFrame.TextRange.Font.Size;
                    float titleSize2 = (float)(SlideColorizer.ActivePresentation as PowerPoint._Presentation).TitleMaster.Shapes[(object)2].TextFrame.TextRange.Font.Size;
                    if (Math.Abs(bodySize2 - 20.6) < 1 || bodySize2 == 33F)
                    {
                        if (Math.Abs(titleSize2 - 25F) < 1F || titleSize2 == 40F)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(questionId, 20, true);
                        }
                    }
                }
                catch
                {
                }
            }

            // Resetting is required: firstId still holds the registry number, and a non-zero value
            // would stop the firstId == 0 branch from ever claiming the first titled slide.
            firstId = 0;
            secondId = 0;
            matchedSlides = 0;
            names = new List<string>();
            // Accepted template names; finding 1 compares them with the presentation's
            // TemplateName exactly, case included.
            names.Add(StringTable.Decode(1194218));
            names.Add(StringTable.Decode(1194241));
            names.Add(StringTable.Decode(1194252));
            try
            {
                if (names.Contains((SlideColorizer.ActivePresentation as PowerPoint._Presentation).TemplateName))
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(questionId, 1, true);
                }
            }
            catch
            {
            }

            // Eight expected values per version, indexed 0 to 7. Entry 0 titles the SmartArt
            // slide. Entry 1 is text searched for in a slide title. Entry 2 must not appear as any
            // slide's third shape. Entry 3 titles the bulleted slide. Entry 4 identifies the
            // layering slide. Entries 5 and 6 select shapes by name or index. Entry 7 titles the
            // line slide.
            answers = new Dictionary<string, object[]>()
            {
                {
                    StringTable.Decode(1986), new string[]
                        {
                        StringTable.Decode(1194271),
                        StringTable.Decode(1194326),
                        StringTable.Decode(1194377),
                        StringTable.Decode(1194404),
                        StringTable.Decode(1194441),
                        StringTable.Decode(1194478),
                        StringTable.Decode(1194503),
                        StringTable.Decode(1194522)
                        }
                },
                {
                    StringTable.Decode(36425), new string[]
                        {
                        StringTable.Decode(1194549),
                        StringTable.Decode(1194592),
                        StringTable.Decode(1194635),
                        StringTable.Decode(1194666),
                        StringTable.Decode(1194703),
                        StringTable.Decode(1194478),
                        StringTable.Decode(1194503),
                        StringTable.Decode(1194522)
                        }
                },
                {
                    StringTable.Decode(2416), new string[]
                        {
                        StringTable.Decode(1194549),
                        StringTable.Decode(1194592),
                        StringTable.Decode(1194635),
                        StringTable.Decode(1194666),
                        StringTable.Decode(1194703),
                        StringTable.Decode(1194478),
                        StringTable.Decode(1194503),
                        StringTable.Decode(1194522)
                        }
                },
                {
                    StringTable.Decode(17179), new string[]
                        {
                        StringTable.Decode(1194740),
                        StringTable.Decode(1194783),
                        StringTable.Decode(747349),
                        StringTable.Decode(1194824),
                        StringTable.Decode(1194861),
                        StringTable.Decode(730897),
                        StringTable.Decode(730908),
                        StringTable.Decode(1194898)
                        }
                }
            };
            try
            {
            // Every slide goes through all the groups below. Checks not gated by a title can
            // therefore add points once per qualifying slide, while a failing COM read inside a
            // group skips only the rest of that group.
            foreach (Microsoft.Office.Interop.PowerPoint.Slide slide in (SlideColorizer.ActivePresentation as PowerPoint._Presentation).Slides)
            {
                try
                {
                    // Only the first slide whose title equals the custom-show name takes this
                    // branch, because firstId becomes non-zero right after.
                    if (slide.Shapes[(object)1].TextFrame.TextRange.Text == StringTable.Decode(92486) && firstId == 0)
                    {
                        firstId = slide.SlideID;
                        try
                        {
                            // Finding 8 compares the background fill's RGB value with a fixed
                            // number exactly, so a close colour does not count.
                            if (slide.Background.Fill.ForeColor.RGB == 15773696)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(questionId, 8, true);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Shape 4 width must be within 2 points of 185, 115 or 197; a width of
                            // 196 passes, and 190 does not.
                            if (Math.Abs(slide.Shapes[(object)4].Width - 185F) < 2F || Math.Abs(slide.Shapes[(object)4].Width - 115F) < 2F || Math.Abs(slide.Shapes[(object)4].Width - 197F) < 2F)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(questionId, 10, true);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Shape 5 must contain the expected text, have a width near 88 (±4),
                            // 140 (±5) or 80 (±2), and a height near 28, 17 or 41 (±2). All three
                            // levels must hold for finding 9.
                            if (slide.Shapes[(object)5].TextFrame.TextRange.Text.Contains(StringTable.Decode(531757)))
                            {
                                if (Math.Abs(slide.Shapes[(object)5].Width - 88F) < 4F || Math.Abs(slide.Shapes[(object)5].Width - 140F) < 5F || Math.Abs(slide.Shapes[(object)5].Width - 80F) < 2F)
                                {
                                    if (Math.Abs(slide.Shapes[(object)5].Height - 28F) < 2F || Math.Abs(slide.Shapes[(object)5].Height - 17F) < 2F || Math.Abs(slide.Shapes[(object)5].Height - 41F) < 2F)
                                    {
                                        score++;
                                        Diagnostics2.FindingRecorder.Record(questionId, 9, true);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (slide.Shapes[(object)1].TextFrame.TextRange.Text == StringTable.Decode(92486) && firstId != 0)
                    {
                        // A later slide with the same title earns finding 17 when the slide just
                        // before it is the first one. SlideIndex is 1-based, so Slides[SlideIndex
                        // - 1] is the previous slide: first at index 3 and this one at index 4
                        // passes.
                        try
                        {
                            if ((SlideColorizer.ActivePresentation as PowerPoint._Presentation).Slides[slide.SlideIndex - 1].SlideID == firstId)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(questionId, 17, true);
                            }
                        }
                        catch
                        {
                        }

                        // Set even when finding 17 fails, and overwritten by each later slide with
                        // that title, so the last one wins.
                        secondId = slide.SlideID;
                    }
                }
                catch
                {
                }

                try
                {
                    // The slide titled with answers entry 0 is checked for SmartArt text in its
                    // second shape.
                    if (slide.Shapes[(object)1].TextFrame.TextRange.Text == answers[StateHolder.AccessVersion][0].ToString())
                    {
                        try
                        {
                            // Reads the fourth child of the first top-level SmartArt node; the
                            // text is uppercased before the Contains test.
                            if (slide.Shapes[(object)2].SmartArt.Nodes[(object)1].Nodes[(object)4].TextFrame2.TextRange.Text.ToUpper().Contains(StringTable.Decode(1194927)))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(questionId, 6, true);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // AllNodes lists every node in flattened order, so index 4 can point
                            // at a different node than the nested path above.
                            if (slide.Shapes[(object)2].SmartArt.AllNodes[(object)4].TextFrame2.TextRange.Text.Contains(StringTable.Decode(1194960)))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(questionId, 7, true);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    // string.Compare with ignoreCase true; a match on any slide marks the title as
                    // found, which later denies finding 2.
                    if (string.Compare(slide.Shapes[(object)3].TextFrame.TextRange.Text, answers[StateHolder.AccessVersion][2].ToString(), true) == 0)
                    {
                        titleFound = true;
                    }
                }
                catch
                {
                }

                try
                {
                    // Slide whose title contains answers entry 1; its neighbour and its own shapes
                    // are checked below.
                    if (slide.Shapes[(object)1].TextFrame.TextRange.Text.Contains(answers[StateHolder.AccessVersion][1].ToString()))
                    {
                        try
                        {
                            // The next slide (SlideIndex + 1) must be titled with answers entry 3,
                            // ignoring case. On the last slide the index runs past the end and
                            // throws into the catch.
                            if (string.Compare((SlideColorizer.ActivePresentation as PowerPoint._Presentation).Slides[(object)(slide.SlideIndex + 1)].Shapes[(object)1].TextFrame.TextRange.Text, answers[StateHolder.AccessVersion][3].ToString(), true) == 0)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(questionId, 18, true);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Finding 19 needs this slide hidden from the slide show.
                            if (slide.SlideShowTransition.Hidden == msoTriState.msoTrue)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(questionId, 19, true);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (slide.Shapes[(object)4].ThreeD.PresetCamera == Microsoft.Office.Core.MsoPresetCamera.msoCameraPerspectiveContrastingRightFacing)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(questionId, 15, true);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Finding 16 needs shape 5's shadow to be of exactly this preset type.
                            if (slide.Shapes[(object)5].Shadow.Type == Microsoft.Office.Core.MsoShadowType.msoShadow41)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(questionId, 16, true);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }

                // These size and animation checks are not gated by any title, so findings 3 and 4
                // can each add a point for every slide that qualifies.
                try
                {
                    try
                    {
                        // Finding 3 needs a square shape, with exactly equal height and width,
                        // near 168 or 106 (±5) for shape 5 or 3, or near 95.6 (±5) for shape 3.
                        // Example: shape 5 at 170×170 passes because 170 is within 5 of 168. Only
                        // the first matching branch scores on a slide.
                        if (slide.Shapes[(object)5].Height == slide.Shapes[(object)5].Width && (Math.Abs(slide.Shapes[(object)5].Width - 168F) < 5F || Math.Abs(slide.Shapes[(object)5].Width - 106F) < 5F))
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(questionId, 3, true);
                        }
                        else if (slide.Shapes[(object)3].Height == slide.Shapes[(object)3].Width && (Math.Abs(slide.Shapes[(object)3].Width - 168F) < 5F || Math.Abs(slide.Shapes[(object)3].Width - 106F) < 5F))
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(questionId, 3, true);
                        }
                        else if (slide.Shapes[(object)3].Height == slide.Shapes[(object)3].Width && Math.Abs(slide.Shapes[(object)3].Width - 95.6) < 5)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(questionId, 3, true);
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // Shapes 5, 3 and 1 are tried in that order for a vertical blinds entry
                        // that advances on time; the first match scores and the rest are skipped.
                        if (slide.Shapes[(object)5].AnimationSettings.EntryEffect == PpEntryEffect.ppEffectBlindsVertical && slide.Shapes[(object)5].AnimationSettings.AdvanceMode == PpAdvanceMode.ppAdvanceOnTime)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(questionId, 4, true);
                        }
                        else if (slide.Shapes[(object)3].AnimationSettings.EntryEffect == PpEntryEffect.ppEffectBlindsVertical && slide.Shapes[(object)3].AnimationSettings.AdvanceMode == PpAdvanceMode.ppAdvanceOnTime)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(questionId, 4, true);
                        }
                        else if (slide.Shapes[(object)1].AnimationSettings.EntryEffect == PpEntryEffect.ppEffectBlindsVertical && slide.Shapes[(object)1].AnimationSettings.AdvanceMode == PpAdvanceMode.ppAdvanceOnTime)
                        {
                            score++;
                            Diagnostics2.FindingRecorder.Record(questionId, 4, true);
                        }
                    }
                    catch
                    {
                    }

                    // Not in its own try; if reading the title throws, the enclosing catch skips
                    // the bullet and show-position checks for this slide.
                    if (string.Compare(slide.Shapes[(object)1].TextFrame.TextRange.Text, answers[StateHolder.AccessVersion][3].ToString(), true) == 0)
                    {
                        try
                        {
                            // Finding 5 needs the bullets of paragraphs 1 and 2 in shape 2 to
                            // agree on style, colour, start value, relative size, type,
                            // UseTextColor, UseTextFont and character. Each comparison nests
                            // inside the previous one, so the first mismatch ends the test.
                            string style = slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(1, -1).ParagraphFormat.Bullet.Style.ToString();
                            if (style == slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(2, -1).ParagraphFormat.Bullet.Style.ToString())
                            {
                                ColorFormat color;
                                color = slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(1, -1).ParagraphFormat.Bullet.Font.Color;
                                if (color.RGB == slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(2, -1).ParagraphFormat.Bullet.Font.Color.RGB)
                                {
                                    string startValue = slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(1, -1).ParagraphFormat.Bullet.StartValue.ToString();
                                    if (startValue == slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(2, -1).ParagraphFormat.Bullet.StartValue.ToString())
                                    {
                                        string relativeSize = slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(1, -1).ParagraphFormat.Bullet.RelativeSize.ToString();
                                        if (relativeSize == slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(2, -1).ParagraphFormat.Bullet.RelativeSize.ToString())
                                        {
                                            Microsoft.Office.Interop.PowerPoint.Shapes shapes = slide.Shapes;
                                            if (shapes[(object)2].TextFrame.TextRange.Paragraphs(1, -1).ParagraphFormat.Bullet.Type.ToString() == slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(2, -1).ParagraphFormat.Bullet.Type.ToString())
                                            {
                                                if (slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(1, -1).ParagraphFormat.Bullet.UseTextColor.ToString() == slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(2, -1).ParagraphFormat.Bullet.UseTextColor.ToString())
                                                {
                                                    string useTextFont = slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(1, -1).ParagraphFormat.Bullet.UseTextFont.ToString();
                                                    if (useTextFont == slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(2, -1).ParagraphFormat.Bullet.UseTextFont.ToString())
                                                    {
                                                        TextRange paragraph;
                                                        paragraph = slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(1, -1);
                                                        if (paragraph.ParagraphFormat.Bullet.Character == slide.Shapes[(object)2].TextFrame.TextRange.Paragraphs(2, -1).ParagraphFormat.Bullet.Character)
                                                        {
                                                            score++;
                                                            Diagnostics2.FindingRecorder.Record(questionId, 5, true);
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

                        try
                        {
                            // slideIds is zero-based here, so index 2 is the third slide of the
                            // named show. For one version, slide ID 259 is also accepted when that
                            // show entry is 258.
                            if (slide.SlideID == (int)slideIds[2])
                            {
                                matchedSlides++;
                            }
                            else if (StateHolder.AccessVersion.Equals(StringTable.Decode(17179)))
                            {
                                if (slide.SlideID == 259 && (int)slideIds[2] == 258)
                                {
                                    matchedSlides++;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    // Slide titled with answers entry 7; its position in the show and its shapes
                    // 3, 5 and 9 are checked.
                    if (slide.Shapes[1].TextFrame.TextRange.Text == answers[StateHolder.AccessVersion][7].ToString())
                    {
                        try
                        {
                            // This slide must be the fourth entry (index 3) of the named show to
                            // count toward matchedSlides.
                            if (slide.SlideID == (int)slideIds[3])
                            {
                                matchedSlides++;
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Finding 14 compares paragraph 2 of shape 5 with paragraph 3 of shape
                            // 3 after trimming surrounding whitespace.
                            if (slide.Shapes[5].TextFrame.TextRange.Paragraphs(2, -1).Text.Trim() == slide.Shapes[(object)3].TextFrame.TextRange.Paragraphs(3, -1).Text.Trim())
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(questionId, 14, true);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Finding 13 needs shape 9's line at weight 4.0 with the dash style,
                            // and both arrowheads equal in length, style and width.
                            if (slide.Shapes[(object)9].Line.Weight == 4.0)
                            {
                                if (slide.Shapes[(object)9].Line.DashStyle == Microsoft.Office.Core.MsoLineDashStyle.msoLineDash)
                                {
                                    if (slide.Shapes[(object)9].Line.BeginArrowheadLength == slide.Shapes[(object)9].Line.EndArrowheadLength)
                                    {
                                        if (slide.Shapes[(object)9].Line.BeginArrowheadStyle == slide.Shapes[(object)9].Line.EndArrowheadStyle)
                                        {
                                            if (slide.Shapes[(object)9].Line.BeginArrowheadWidth == slide.Shapes[(object)9].Line.EndArrowheadWidth)
                                            {
                                                score++;
                                                Diagnostics2.FindingRecorder.Record(questionId, 13, true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    // names is reused as a one-item list holding shape 2's text. If reading it
                    // throws, shape 3's text is used instead; if that also throws, the outer catch
                    // ends this group.
                    names = new List<string>();
                    try
                    {
                        names.Add(slide.Shapes[(object)2].TextFrame.TextRange.Text);
                    }
                    catch
                    {
                        names.Add(slide.Shapes[(object)3].TextFrame.TextRange.Text);
                    }

                    if (names.Contains(answers[StateHolder.AccessVersion][4].ToString()))
                    {
                        try
                        {
                            // Entries 5 and 6 are passed as the Shapes index, so they select
                            // shapes by name or position. A lower ZOrderPosition means the shape
                            // lies further back, so entry 5 must sit behind entry 6.
                            if (slide.Shapes[answers[StateHolder.AccessVersion][5]].ZOrderPosition < slide.Shapes[answers[StateHolder.AccessVersion][6]].ZOrderPosition)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(questionId, 11, true);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Finding 12 needs shape 4's text to use unnumbered bullets.
                            if (slide.Shapes[(object)4].TextFrame.TextRange.ParagraphFormat.Bullet.Type == PpBulletType.ppBulletUnnumbered)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(questionId, 12, true);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            // This slide must be the fifth entry (index 4) of the named show.
                            if (slide.SlideID == (int)slideIds[4])
                            {
                                matchedSlides++;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
            }
            catch
            {
            }

            try
            {
                // Finding 23 needs all three position matches and either tracked title slide at
                // show index 1. Example: show IDs [256, 257, 258, 259, 260] pass when the
                // bulleted, line and layering slides have IDs 258, 259 and 260, and firstId or
                // secondId is 257.
                if (matchedSlides == 3)
                {
                    if (firstId == (int)slideIds[1] || secondId == (int)slideIds[1])
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(questionId, 23, true);
                    }
                }
            }
            catch
            {
            }

            try
            {
                // The point is given when no slide's third shape matched answers entry 2, so it is
                // earned by the text's absence.
                if (!titleFound)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(questionId, 2, true);
                }
            }
            catch
            {
            }

            try
            {
                (SlideColorizer.ActivePresentation as PowerPoint._Presentation).Close();
                // Same path that the relaunch fallback opens, here used as the package to extract.
                string source = StateHolder.DatabasePath + StringTable.Decode(1192638);
                string target = "";
                target = StateHolder.OutputFolder + StringTable.Decode(258113);
                // The target folder is prepared, then deleted recursively and recreated. Each step
                // has its own catch so a missing or locked folder does not stop extraction.
                MaintenanceRunner.PrepareFolder(target);
                try
                {
                    System.IO.Directory.Delete(target, true);
                }
                catch
                {
                }

                try
                {
                    System.IO.Directory.CreateDirectory(target);
                }
                catch
                {
                }
                (SlideColorizer.PowerPointApp as PowerPoint._Application).Quit();
                // Extraction runs only after the presentation is closed and PowerPoint has quit.
                // An exception from Close or Quit skips extraction and finding 27 altogether.
                Thread.Sleep(1000);
                MemoryCleaner.Refresh();
                // Finding 27 is awarded when ExtractPackage returns false.
                if (!DynamicCallSites.ExtractPackage(source, target))
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(questionId, 27, true);
                }
            }
            catch
            {
            }

            // When Report returns true, the score stored in the binder entry replaces the local
            // count and the print step is skipped.
            if (ResultReporter.Report(questionId, score, score.ToString()))
            {
                score = DynamicBinder.Entries[StateHolder.ResultIndex].Score;
                return score;
            }

            // Runs only when no matching print job was found earlier; MissingArgs supplies the two
            // ref arguments.
            if (!printed)
            {
                object first = MissingArgs.First;
                object second = MissingArgs.Second;
                MaintenanceRunner.PrintDocument(ref first, ref second, "", 0, false, false);
            }

            // Returns the locally counted points, one per satisfied check.
            return score;
        }
    }
}
