/*
 * Scores a finished PowerPoint exercise by checking the print queue, the running slide show, an
 * exported file's size and then the saved presentation's settings, slide text, shapes, SmartArt,
 * media and links. Each check adds one to a running score and records a numbered finding through
 * Diagnostics2.FindingRecorder. Each check also sits in its own try block, so a COM error or a
 * missing shape only forfeits that point. Halfway through, the presentation is saved, PowerPoint
 * is shut down and relaunched, and a file is reopened into the shared
 * SlideColorizer.ActivePresentation, which all later checks read. The total goes to
 * ResultReporter, and a document is printed unless the print check already passed.
 */
using System;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;
using System.IO;
#nullable disable
namespace Validation;

internal partial class SlideChecker
{
    /// <summary>
    /// Returns the number of checks that passed, or a stored score when ResultReporter.Report
    /// returns true. It must run while the slide show is still open, because the first checks read
    /// SlideShowWindow before the presentation is closed.
    /// </summary>
    public static int ScorePresentation3(int taskId)
    {
        // Set only when a matching print job passes the level test; it stops the print call at the
        // end.
        bool skipPrint = false;
        // Incremented once per passed check. Some findings can add more than one point: finding 15
        // can score for both shape 5 and shape 3, and the per-slide findings can score once for
        // each matching slide.
        int score = 0;
        try
        {
            // The job list is refreshed before searching so Find sees the queue as it is now.
            PrintJob.Refresh();
            // Either of two decoded job names counts; the five empty strings are passed as the
            // remaining arguments.
            if (PrintJob.Find(StringTable.Decode(1194975), "", "", "", "", "") || PrintJob.Find(StringTable.Decode(1195054), "", "", "", "", ""))
            {
                // Any Config.Level from 4 down passes; 5 or more gives nothing.
                if (PrintJob.Config.Level <= 4)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskId, 27, true);
                    skipPrint = true;
                }
            }
        }
        catch
        {
        }
        try
        {
            // If no slide show is running, reading SlideShowWindow throws and the outer catch
            // skips both slide-show checks.
            if (SlideColorizer.ActivePresentation.SlideShowWindow.View.State == PpSlideShowState.ppSlideShowBlackScreen)
            {
                score++;
                Diagnostics2.FindingRecorder.Record(taskId, 30, true);
            }
            // The position check has its own try so it still runs when the screen-state check
            // fails for a reason other than a missing window.
            try
            {
                // Passes only when the show is on its first slide.
                if (SlideColorizer.ActivePresentation.SlideShowWindow.View.CurrentShowPosition == 1)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskId, 29, true);
                }
            }
            catch
            {
            }
        }
        catch
        {
        }
        try
        {
            // The same path is built twice; the size test reads the whole file into memory to get
            // its byte count.
            if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1195125)))
            {
                // Accepts a size within 1000 bytes of 1728054 either way; for example, 1727500
                // bytes differs by 554 and passes, while 1726000 differs by 2054 and fails.
                if (Math.Abs(File.ReadAllBytes(StateHolder.DatabasePath + StringTable.Decode(1195125)).GetLength(0) - 1728054) < 1000)
                {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskId, 28, true);
                }
            }
        }
        catch
        {
        }
        try
        {
            // Save comes before Close so edits made in the live session reach disk before the file
            // is reopened below.
            SlideColorizer.ActivePresentation.Save();
            SlideColorizer.ActivePresentation.Close();
            SlideColorizer.PowerPointApp.Quit();
        }
        catch
        {
        }
        try
        {
            // Ends the named process before relaunching, so the fresh PowerPoint instance does not
            // share state with the one just quit.
            MaintenanceRunner.CloseProcess(StringTable.Decode(714049));
            SlideColorizer.LaunchPowerPoint();
            // In PowerPoint's Open signature these flags mean ReadOnly false, Untitled false and
            // WithWindow true. If this throws, ActivePresentation is not replaced, and the checks
            // below run against the old reference, where failures are caught.
            SlideColorizer.ActivePresentation = SlideColorizer.PowerPointApp.Presentations.Open(StateHolder.DatabasePath + StringTable.Decode(1192638), MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);
        }
        catch
        {
        }
        try
        {
            // Reads the presentation-wide slide show setting, not a per-shape loop setting.
            if (SlideColorizer.ActivePresentation.SlideShowSettings.LoopUntilStopped == MsoTriState.msoTrue)
            {
                score++;
                Diagnostics2.FindingRecorder.Record(taskId, 3, true);
            }
        }
        catch
        {
        }
        try
        {
            // Slides.Count indexes the last slide because the COM collection is 1-based; either of
            // two decoded texts in its first shape passes.
            if (SlideColorizer.ActivePresentation.Slides[SlideColorizer.ActivePresentation.Slides.Count].Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1195184) || SlideColorizer.ActivePresentation.Slides[SlideColorizer.ActivePresentation.Slides.Count].Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1195213))
            {
                score++;
                Diagnostics2.FindingRecorder.Record(taskId, 1, true);
            }
        }
        catch
        {
        }
        try
        {
            // Both conditions must hold: slide 1's first shape has one text, and slide 2's first
            // shape has either of two others.
            if (SlideColorizer.ActivePresentation.Slides[1].Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(92486) && (SlideColorizer.ActivePresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1194271) || SlideColorizer.ActivePresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1194549)))
            {
                score++;
                Diagnostics2.FindingRecorder.Record(taskId, 2, true);
            }
        }
        catch
        {
        }
        try
        {
            // Every slide is tested against each titled group below in separate try blocks, so one
            // slide can match several groups and an error in one group does not stop the rest.
            foreach (Slide current in SlideColorizer.ActivePresentation.Slides)
            {
                Slide s = current;
                try
                {
                    // Shape 1 is treated as the title; only slides whose title matches one of two
                    // decoded texts get the checks for findings 14 to 24.
                    if (s.Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1194404) || s.Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1194666))
                    {
                        try
                        {
                            // Shape 3 is tried only when reading shape 5 throws, such as when the
                            // slide has fewer than five shapes. A shape 5 that exists but is not
                            // grayscale gives no point and no fallback.
                            if (s.Shapes[5].PictureFormat.ColorType == MsoPictureColorType.msoPictureGrayscale)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 14, true);
                            }
                        }
                        catch
                        {
                            try
                            {
                                if (s.Shapes[3].PictureFormat.ColorType == MsoPictureColorType.msoPictureGrayscale)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskId, 14, true);
                                }
                            }
                            catch
                            {
                            }
                        }
                        try
                        {
                            // Shape 5 and shape 3 are tested one after the other in the same try,
                            // so both can score. If shape 5 throws, the catch below tests shape 3
                            // alone.
                            if (s.Shapes[5].AnimationSettings.AfterEffect == PpAfterEffect.ppAfterEffectDim && s.Shapes[5].AnimationSettings.SoundEffect.Name == StringTable.Decode(1178377) && s.Shapes[5].AnimationSettings.EntryEffect == PpEntryEffect.ppEffectCut)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 15, true);
                            }
                            if (s.Shapes[3].AnimationSettings.AfterEffect == PpAfterEffect.ppAfterEffectDim && s.Shapes[3].AnimationSettings.SoundEffect.Name == StringTable.Decode(1178377) && s.Shapes[3].AnimationSettings.EntryEffect == PpEntryEffect.ppEffectCut)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 15, true);
                            }
                        }
                        catch
                        {
                            try
                            {
                                if (s.Shapes[3].AnimationSettings.AfterEffect == PpAfterEffect.ppAfterEffectDim && s.Shapes[3].AnimationSettings.SoundEffect.Name == StringTable.Decode(1178377) && s.Shapes[3].AnimationSettings.EntryEffect == PpEntryEffect.ppEffectCut)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskId, 15, true);
                                }
                            }
                            catch
                            {
                            }
                        }
                        try
                        {
                            // HasSmartArt is checked first here. The colour, style and reverse
                            // checks below read SmartArt directly.
                            if (s.Shapes[2].HasSmartArt == MsoTriState.msoTrue && (s.Shapes[2].SmartArt.Layout.Name == StringTable.Decode(1195246) || s.Shapes[2].SmartArt.Layout.Name == StringTable.Decode(739046)))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 16, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (s.Shapes[2].SmartArt.Color.Name == StringTable.Decode(1195277) || s.Shapes[2].SmartArt.Color.Name == StringTable.Decode(1195330))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 17, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (s.Shapes[2].SmartArt.QuickStyle.Name == StringTable.Decode(1195377) || s.Shapes[2].SmartArt.QuickStyle.Name == StringTable.Decode(1195408))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 18, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Width and Height must be exactly equal, and the width must lie
                            // within 5 points of 227 or 180; for example, 229 by 229 passes, while
                            // 229 by 228 fails the equality test.
                            if (s.Shapes[2].Width == s.Shapes[2].Height && (Math.Abs(s.Shapes[2].Width - 227f) < 5f || Math.Abs(s.Shapes[2].Width - 180f) < 5f))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 19, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (s.Shapes[2].SmartArt.Reverse == MsoTriState.msoTrue)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 20, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Shape 6 is tried first. Only when its link source differs from the
                            // expected path is shape 7 tested with the same path.
                            if (s.Shapes[6].LinkFormat.SourceFullName == StateHolder.DatabasePath + StringTable.Decode(1195431))
                            {
                                // The linked object must start to the right of shape 1's right
                                // edge; with shape 1 at Left 20 and Width 300, Left must exceed
                                // 320.
                                if (s.Shapes[6].Left > s.Shapes[1].Left + s.Shapes[1].Width)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskId, 21, true);
                                }
                            }
                            else if (s.Shapes[7].LinkFormat.SourceFullName == StateHolder.DatabasePath + StringTable.Decode(1195431) && s.Shapes[7].Left > s.Shapes[1].Left + s.Shapes[1].Width)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 21, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Same pattern as finding 21, but either of two decoded sources is
                            // accepted and the object must lie right of shape 2 rather than shape
                            // 1.
                            if (s.Shapes[6].LinkFormat.SourceFullName == StateHolder.DatabasePath + StringTable.Decode(1195482) || s.Shapes[6].LinkFormat.SourceFullName == StateHolder.DatabasePath + StringTable.Decode(1195567))
                            {
                                if (s.Shapes[6].Left > s.Shapes[2].Left + s.Shapes[2].Width)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskId, 22, true);
                                }
                            }
                            else if ((s.Shapes[7].LinkFormat.SourceFullName == StateHolder.DatabasePath + StringTable.Decode(1195482) || s.Shapes[7].LinkFormat.SourceFullName == StateHolder.DatabasePath + StringTable.Decode(1195567)) && s.Shapes[7].Left > s.Shapes[2].Left + s.Shapes[2].Width)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 22, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (s.Background.Fill.Type == MsoFillType.msoFillTextured)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 23, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Only the prefix of the click hyperlink's SubAddress is compared, so
                            // anything after the decoded start still passes.
                            if (s.Shapes[1].TextFrame.TextRange.ActionSettings[PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.StartsWith(StringTable.Decode(1195652)))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 24, true);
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
                    // The group for findings 4 to 7 depends on an exact match of the title text in
                    // shape 1.
                    if (s.Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1194522))
                    {
                        try
                        {
                            // Shapes 3 and 5 must agree on both bold state and fill colour; the
                            // actual values do not matter.
                            if (s.Shapes[5].TextFrame.TextRange.Font.Bold == s.Shapes[3].TextFrame.TextRange.Font.Bold && s.Shapes[3].Fill.ForeColor.RGB == s.Shapes[5].Fill.ForeColor.RGB)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 4, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Shape 3 must animate first and shape 5 second; any other order
                            // numbers fail.
                            if (s.Shapes[5].AnimationSettings.AnimationOrder == 2 && s.Shapes[3].AnimationSettings.AnimationOrder == 1)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 5, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (s.Shapes[8].PictureFormat.ColorType == MsoPictureColorType.msoPictureAutomatic)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 6, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Shape 10 must be a straight connector whose two ends attach to
                            // shapes 3 or 5 in either direction, with weight exactly 3.0, line
                            // colour value 255 and no arrowhead on either end.
                            if (s.Shapes[10].Connector == MsoTriState.msoTrue && (s.Shapes[10].ConnectorFormat.BeginConnectedShape.Name == s.Shapes[5].Name || s.Shapes[10].ConnectorFormat.BeginConnectedShape.Name == s.Shapes[3].Name) && (s.Shapes[10].ConnectorFormat.EndConnectedShape.Name == s.Shapes[5].Name || s.Shapes[10].ConnectorFormat.EndConnectedShape.Name == s.Shapes[3].Name) && s.Shapes[10].ConnectorFormat.Type == MsoConnectorType.msoConnectorStraight && s.Shapes[10].Line.Weight == 3.0 && s.Shapes[10].Line.ForeColor.RGB == 255 && s.Shapes[10].Line.BeginArrowheadStyle == MsoArrowheadStyle.msoArrowheadNone && s.Shapes[10].Line.EndArrowheadStyle == MsoArrowheadStyle.msoArrowheadNone)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 7, true);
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
                    // This condition and the one in the next block test the same text in shape 3;
                    // this one also requires exactly six shapes on the slide.
                    if ((s.Shapes[3].TextFrame.TextRange.Text == StringTable.Decode(1194441) || s.Shapes[3].TextFrame.TextRange.Text == StringTable.Decode(1195661)) && s.Shapes.Count == 6)
                    {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskId, 8, true);
                    }
                }
                catch
                {
                }
                try
                {
                    if (s.Shapes[3].TextFrame.TextRange.Text == StringTable.Decode(1194441) || s.Shapes[3].TextFrame.TextRange.Text == StringTable.Decode(1195661))
                    {
                        try
                        {
                            // Nested in its own try so that a missing shape 4 only forfeits
                            // finding 9.
                            if (s.Shapes[4].TextFrame.TextRange.Text == StringTable.Decode(1195698) || s.Shapes[4].TextFrame.TextRange.Text == StringTable.Decode(1195894))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 9, true);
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
                    // Findings 10 to 13 all look at shape 8 on slides titled with either of two
                    // decoded texts.
                    if (s.Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1196158) || s.Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1196197))
                    {
                        try
                        {
                            // Requires the decoded shape name, an AdvanceTime of exactly 3.0 and
                            // the movie media type together.
                            if (s.Shapes[8].Name == StringTable.Decode(115618) && s.Shapes[8].AnimationSettings.AdvanceTime == 3.0 && s.Shapes[8].MediaType == PpMediaType.ppMediaTypeMovie)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 10, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Both trim points must match exactly; 3000 and 5001 would fail.
                            if (s.Shapes[8].MediaFormat.StartPoint == 3000 && s.Shapes[8].MediaFormat.EndPoint == 5000)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 11, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Volume is compared to 0.2f with exact float equality, and both play
                            // settings must be on.
                            if (s.Shapes[8].MediaFormat.Volume == 0.2f && s.Shapes[8].AnimationSettings.PlaySettings.HideWhileNotPlaying == MsoTriState.msoTrue && s.Shapes[8].AnimationSettings.PlaySettings.LoopUntilStopped == MsoTriState.msoTrue)
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 12, true);
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Size must be within 5 points of 142 in both dimensions, and the top
                            // must lie below shape 7 or shape 5. For example, shape 7 at Top 100
                            // with Height 50 needs Top above 150.
                            if (Math.Abs(s.Shapes[8].Width - 142f) < 5f && Math.Abs(s.Shapes[8].Height - 142f) < 5f && (s.Shapes[8].Top > s.Shapes[7].Top + s.Shapes[7].Height || s.Shapes[8].Top > s.Shapes[5].Top + s.Shapes[5].Height))
                            {
                                score++;
                                Diagnostics2.FindingRecorder.Record(taskId, 13, true);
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
                    // Findings 25 and 26 are not read from the titled slide itself but from the
                    // slide after it.
                    if (s.Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1196236) || s.Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(331080))
                    {
                        try
                        {
                            // SlideIndex is 1-based, so this is the following slide; on the last
                            // slide the lookup throws and both findings are skipped.
                            Slide slide = SlideColorizer.ActivePresentation.Slides[s.SlideIndex + 1];
                            try
                            {
                                // The shape's fill and the presentation's default shape fill must
                                // both equal 12611584, so setting only one of them fails.
                                if (slide.Shapes[3].Fill.ForeColor.RGB == 12611584 && SlideColorizer.ActivePresentation.DefaultShape.Fill.ForeColor.RGB == 12611584)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskId, 25, true);
                                }
                            }
                            catch
                            {
                            }
                            try
                            {
                                // Requires a freeform with exactly 65 nodes.
                                if (slide.Shapes[4].Type == MsoShapeType.msoFreeform && slide.Shapes[4].Nodes.Count == 65)
                                {
                                    score++;
                                    Diagnostics2.FindingRecorder.Record(taskId, 26, true);
                                }
                            }
                            catch
                            {
                            }
                        }
                        catch
                        {
                        }
                        // Leaves the slide loop at the first slide with this title, so any later
                        // slides get no checks at all.
                        break;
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
        // When Report returns true, the score stored at StateHolder.ResultIndex in
        // DynamicBinder.Entries is returned instead of the local count, and no print happens.
        if (ResultReporter.Report(taskId, score, score.ToString()))
        {
            score = DynamicBinder.Entries[StateHolder.ResultIndex].Score;
            return score;
        }
        // Printing happens only when the print-queue check did not pass.
        if (!skipPrint)
        {
            // The two values are copied into locals because PrintDocument takes them by ref.
            object first = MissingArgs.First;
            object second = MissingArgs.Second;
            MaintenanceRunner.PrintDocument(ref first, ref second, "", 0, false, false);
        }
        return score;
    }
}
