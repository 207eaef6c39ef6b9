/*
 * Grades a submitted PowerPoint deck for one task through Office interop and returns its score. It
 * finds or opens the presentation, then runs deck-wide checks and one block of checks per slide in
 * order. Each check either marks its number as passed through MaintenanceRunner and usually adds
 * one to score, or appends its failure text to failures. Each slide block collects shapes into
 * 1-based arrays, sorts them by a decoded key, and compares cleaned text or properties with
 * decoded expected values. On slide seven, when any of four check flags is set, the chart is also
 * checked by saving and copying the deck and reading the extracted chart XML. Office sessions are
 * then closed, and on the batch or matching-version path a run with no failures is raised to the
 * task's maximum score and reported.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.IO.Ports;
using System.Management;
using System.Xaml;
using System.IO;
using System.Data;
using ADODB;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using Microsoft.Office.Core;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
#pragma warning disable 414
#pragma warning disable IDE1006
#pragma warning disable 108
#pragma warning disable 1998
#pragma warning disable 219
#pragma warning disable 1522

namespace Validation
{
    internal partial class SlideChecker
    {



        /// <summary>
        /// Grades the submitted deck for one task. Each passed check adds one to score and is marked by
        /// its check number. Each failed check appends its failure text to failures. The checks for a
        /// slide run only when the deck has at least that many slides.
        /// </summary>
        public static int ValidateDeck(int taskNumber)
        {
            // The extraction folder is built from the shared output folder plus a decoded suffix.
            // It is deleted and recreated before grading, so files left by an earlier extraction
            // are removed whenever the delete succeeds.
            string extractFolder = "";
            extractFolder = StateHolder.OutputFolder + StringTable.Decode(258113);
            MaintenanceRunner.PrepareFolder(extractFolder);
            try
            {
                // A recursive delete removes the folder and everything in it. Any exception, such
                // as a missing folder or a locked file, is swallowed so grading goes on with
                // whatever is on disk.
                Directory.Delete(extractFolder, true);
            }
            catch
            {
            }
            try
            {
                // CreateDirectory does nothing when the folder already exists, and any exception
                // here is also ignored, so no problem with the folder stops the grading.
                Directory.CreateDirectory(extractFolder);
            }
            catch
            {
            }
            // score counts the checks that earned a point, and failures collects the failure text
            // of every failed check in the order the checks ran. Both are the method's only
            // outputs besides the marks that MaintenanceRunner records.
            int score = 0;
            // k is the single loop index reused by every slide loop and by the chart value loops,
            // so each loop resets it before use.
            int k = 0;
            // matchCount is first set by the OLE property probe on slide seven and later reset to
            // count the chart attributes that match. lastPosition carries the previous hit
            // position through the ordered marker search.
            int matchCount = 0;
            int lastPosition = 0;
            string failures = "";
            string text = "";
            int shapeCount = 0;
            // markersInOrder stays false unless all seven chart markers are found in sequence.
            // Because it is set only here and inside that search, an extraction that fails leaves
            // it false.
            bool markersInOrder = false;
            // targetShape holds the first media shape on slide six and later the chart shape on
            // slide seven. It is set back to null before each search so an earlier hit cannot leak
            // into the next slide.
            Microsoft.Office.Interop.PowerPoint.Shape targetShape = null;
            // shapes starts with a single empty slot 0, the layout that every collection loop
            // below keeps.
            Microsoft.Office.Interop.PowerPoint.Shape[] shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
            // designFailed becomes true as soon as any slide fails the design check. It decides
            // whether the single design point is given.
            bool designFailed = false;
            score = 0;
            failures = "";
            text = "";
            // The shared presentation reference is cleared so that the null test after the open
            // attempt reflects only what this run found or opened, not a deck left over from a
            // previous call.
            SlideColorizer.Presentation = null;
            SlideColorizer.Presentation = null;

            // The path is the database folder plus a decoded file name, followed by an extra
            // decoded part only when any of the four check flags is set. The reference is passed
            // by ref, so OpenPresentation can set SlideColorizer.Presentation itself.
            OpenPresentation(ref SlideColorizer.Presentation, StateHolder.DatabasePath + StringTable.Decode(1183598) + MaintenanceRunner.Choose(ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled, StringTable.Decode(367282), "").ToString());
            // Whatever OpenPresentation did, the presentations already open in the PowerPoint
            // instance held by SlideColorizer are searched next, and a match there replaces the
            // reference.
            PowerPoint.Application application = SlideColorizer.PowerPointApp;
            // Interop collections are 1-based, so k runs from 1 up to and including Count.
            if (application != null) if (application.Presentations.Count > 0)
                    for (k = 1; k <= application.Presentations.Count; k++)
                    {
                        // Full names are lowered on both sides, so the match ignores case. The
                        // candidates are several decoded file names under the database folder plus
                        // one decoded full path used as it stands. The first open presentation
                        // that matches any candidate is taken, and the loop stops there.
                        if (application.Presentations[k].FullName.ToLower() == (StateHolder.DatabasePath + StringTable.Decode(1183659)).ToLower() || application.Presentations[k].FullName.ToLower() == (StateHolder.DatabasePath + StringTable.Decode(1183598)).ToLower()
                            || application.Presentations[k].FullName.ToLower() == StringTable.Decode(1183722).ToLower() || application.Presentations[k].FullName.ToLower() == (StateHolder.DatabasePath + StringTable.Decode(1183745)).ToLower()
                            || application.Presentations[k].FullName.ToLower() == (StateHolder.DatabasePath + StringTable.Decode(1183598)).ToLower())
                        {

                            SlideColorizer.Presentation = application.Presentations[k];
                            break;
                        }
                    }
            // This is the fallback. If no presentation was found or opened and the expected file
            // exists on disk, PowerPoint is started and the file is opened directly. If the file
            // is missing, the reference stays null and only the failure for check 2142 is
            // recorded.
            if (SlideColorizer.Presentation == null) if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(1183598)))
                {
                    // The application reference is cleared first, so LaunchPowerPoint runs every
                    // time this branch is taken, and the file is then opened in the instance held
                    // in PowerPointApp afterwards.
                    SlideColorizer.PowerPointApp = null;
                    if (SlideColorizer.PowerPointApp == null) SlideColorizer.LaunchPowerPoint();

                    // The arguments are ReadOnly false, Untitled false and WithWindow true. The
                    // deck opens writable, under its own name, in a visible window. Being writable
                    // matters because the slide seven chart check may save it.
                    SlideColorizer.Presentation = SlideColorizer.PowerPointApp.Presentations.Open(StateHolder.DatabasePath + StringTable.Decode(1183598), MsoTriState.msoFalse, MsoTriState.msoFalse, MsoTriState.msoTrue);

                }
            // Every content check needs an open deck. Without one, the whole block is skipped and
            // the failure for check 2142 is the only result.
            if (!(SlideColorizer.Presentation == null))
            {
                // Check 2892 is marked as soon as a deck is open and adds nothing to score.
                MaintenanceRunner.MarkPassed(2892, true);
                // One point is given only for exactly eight slides. With seven or nine slides this
                // check fails, but the slide blocks below still run for each of slides one to
                // eight that exists.
                if (SlideColorizer.Presentation.Slides.Count == 8)
                {
                    MaintenanceRunner.MarkPassed(2838, true);
                    score++;
                }
                else
                {
                    failures = failures + MaintenanceRunner.FailMessage(2838, false);
                }
                designFailed = false;
                // In the Classic state, one deck-wide template name must match. In every other
                // state, each slide's design name is checked on its own.
                if (StateHolder.CurrentState == Difficulty.PrinterStates.Classic)
                {
                    // The whole template name must equal the decoded value, ignoring case. A name
                    // that only contains it fails.
                    if (SlideColorizer.Presentation.TemplateName.ToString().ToLower() == StringTable.Decode(1183804).ToLower())
                    {
                        MaintenanceRunner.MarkPassed(2839, true);
                        score++;
                    }
                    else
                    {
                        failures = failures + MaintenanceRunner.FailMessage(2839, false);
                    }
                }
                else
                {
                    // Check 2524 is marked first, with an extra true argument, and scores nothing.
                    MaintenanceRunner.MarkPassed(2524, true, true);
                    // A slide passes if its design name contains any of three decoded fragments.
                    // It fails only when InStr returns 0 for all three. For example, if slides 3
                    // and 5 fail, a detail is added for each, the 2839 failure text is appended
                    // twice, and no design point is given.
                    for (k = 1; k <= SlideColorizer.Presentation.Slides.Count; k++)
                    {
                        if (MaintenanceRunner.InStr(1, SlideColorizer.Presentation.Slides[k].Design.Name.ToString(), StringTable.Decode(141541), 1) == 0)
                        {
                            if (MaintenanceRunner.InStr(1, SlideColorizer.Presentation.Slides[k].Design.Name.ToString(), StringTable.Decode(752057), 1) == 0)
                            {
                                if (MaintenanceRunner.InStr(1, SlideColorizer.Presentation.Slides[k].Design.Name.ToString(), StringTable.Decode(1183804), 1) == 0)
                                {
                                    MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), k.ToString());
                                    failures = failures + MaintenanceRunner.FailMessage(2839, true);
                                    designFailed = true;
                                }
                            }
                        }
                    }
                    // The design point is given once for the whole deck, and only when no slide
                    // failed.
                    if (!designFailed)
                    {
                        MaintenanceRunner.MarkPassed(2839, true);
                        score++;
                    }
                }
                // seite 1
                if (SlideColorizer.Presentation.Slides.Count >= 1)
                {
                    // Slot 0 stays empty so that shapes sit at 1 to shapeCount, matching the 1-based
                    // PowerPoint collections. UBound(shapes) > 0 therefore means at least one text
                    // shape was found; three text shapes give an upper bound of 3.
                    shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                    shapeCount = 0;
                    // Only shapes with a text frame are collected. The array grows by one slot for
                    // each hit, so after three hits it has slots 0 to 3 and shapeCount is 3.
                    for (k = 1; k <= SlideColorizer.Presentation.Slides[1].Shapes.Count; k++)
                    {
                        if (SlideColorizer.Presentation.Slides[1].Shapes[k].HasTextFrame == MsoTriState.msoTrue)
                        {
                            shapeCount += 1;
                            Array.Resize(ref shapes, shapeCount + 1);
                            shapes[shapeCount] = SlideColorizer.Presentation.Slides[1].Shapes[k];
                        }
                    }

                    if (MaintenanceRunner.UpperBound(shapes) > 0)
                    {
                        // After sorting by the decoded key, shapes[1] is checked as the first text and
                        // shapes[2] as the second. Which shape counts as first depends entirely on
                        // this sort.
                        SortShapes(ref shapes, StringTable.Decode(26715), false);
                        // Only text-frame shapes were collected, so this holds for whichever shape
                        // sorts first. Check 2841 is then marked without a point, and check 2840
                        // decides the point.
                        if (shapes[1].HasTextFrame == MsoTriState.msoTrue)
                        {
                            MaintenanceRunner.MarkPassed(2841, true, true);
                            // The text is cleaned, then spaces (character 32) are removed, and the
                            // comparison ignores case. For example, a typed title "My  Title "
                            // becomes "MyTitle" before it is compared.
                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[1].TextFrame.TextRange.Text.ToString(), false), MaintenanceRunner.Chr(32), "");
                            if (text.ToLower() == StringTable.Decode(1183819).ToLower())
                            {
                                MaintenanceRunner.MarkPassed(2840, true);
                                score++;
                            }
                            else
                            {
                                failures = failures + MaintenanceRunner.FailMessage(2840, false);
                            }
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2841, false);
                        }
                    }
                    // The second text check runs only when at least two text shapes exist. With a
                    // single shape, neither 2842 nor 2843 is marked or failed, so that check
                    // leaves no trace at all.
                    if (MaintenanceRunner.UpperBound(shapes) > 1)
                    {

                        if (shapes[2].HasTextFrame == MsoTriState.msoTrue)
                        {
                            MaintenanceRunner.MarkPassed(2843, true, true);
                            // The second shape in sort order is cleaned the same way as the first
                            // before it is compared with its own decoded expected value.
                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[2].TextFrame.TextRange.Text.ToString(), false), MaintenanceRunner.Chr(32), "");
                            if (text.ToLower() == StringTable.Decode(1183828).ToLower())
                            {
                                MaintenanceRunner.MarkPassed(2842, true);
                                score++;
                            }
                            else
                            {
                                failures = failures + MaintenanceRunner.FailMessage(2842, false);
                            }
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2843, false);

                        }
                    }
                }
                // Ende┌Seite 1
                // seite 2
                if (SlideColorizer.Presentation.Slides.Count >= 2)
                {
                    // Each slide block rebuilds shapes from nothing, so shapes and their sort
                    // order from the previous slide are never reused.
                    shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                    shapeCount = 0;
                    for (k = 1; k <= SlideColorizer.Presentation.Slides[2].Shapes.Count; k++)
                    {
                        if (SlideColorizer.Presentation.Slides[2].Shapes[k].HasTextFrame == MsoTriState.msoTrue)
                        {
                            shapeCount += 1;
                            Array.Resize(ref shapes, shapeCount + 1);
                            shapes[shapeCount] = SlideColorizer.Presentation.Slides[2].Shapes[k];
                        }
                    }

                    // The slide two checks follow the same pattern as slide one, with checks 2848
                    // and 2847 for the first text and 2850 and 2849 for the second.
                    if (MaintenanceRunner.UpperBound(shapes) > 0)
                    {
                        SortShapes(ref shapes, StringTable.Decode(26715), false);
                        if (shapes[1].HasTextFrame == MsoTriState.msoTrue)
                        {
                            // Unlike slide one, the presence mark here has no third argument.
                            MaintenanceRunner.MarkPassed(2848, true);
                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[1].TextFrame.TextRange.Text.ToString(), false), MaintenanceRunner.Chr(32), "");
                            if (text.ToLower() == StringTable.Decode(1183865).ToLower())
                            {
                                MaintenanceRunner.MarkPassed(2847, true);
                                score++;
                            }
                            else
                            {
                                failures = failures + MaintenanceRunner.FailMessage(2847, false);
                            }
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2848, false);

                        }
                    }
                    if (MaintenanceRunner.UpperBound(shapes) > 1)
                    {

                        if (shapes[2].HasTextFrame == MsoTriState.msoTrue)
                        {
                            MaintenanceRunner.MarkPassed(2850, true);
                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[2].TextFrame.TextRange.Text.ToString(), false), MaintenanceRunner.Chr(32), "");
                            // After spaces are removed, double quote characters (character 34) are
                            // replaced by a decoded string, with 1 as the last argument. The
                            // expected value is written in that replaced form, so a quoted phrase
                            // only matches once the replacement has been made.
                            text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(34), StringTable.Decode(32127), 1);
                            if (text.ToLower() == StringTable.Decode(1183880).ToLower())
                            {
                                MaintenanceRunner.MarkPassed(2849, true);
                                score++;
                            }
                            else
                            {
                                failures = failures + MaintenanceRunner.FailMessage(2849, false);
                            }
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2850, false);

                        }
                    }

                }
                // Ende┌Seite 2
                // seite 3
                if (SlideColorizer.Presentation.Slides.Count >= 3)
                {
                    shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                    shapeCount = 0;
                    // Slide three repeats the text collection. Its text checks are 2852 and 2851
                    // for the first shape and 2854 and 2853 for the second.
                    for (k = 1; k <= SlideColorizer.Presentation.Slides[3].Shapes.Count; k++)
                    {
                        if (SlideColorizer.Presentation.Slides[3].Shapes[k].HasTextFrame == MsoTriState.msoTrue)
                        {
                            shapeCount += 1;
                            Array.Resize(ref shapes, shapeCount + 1);
                            shapes[shapeCount] = SlideColorizer.Presentation.Slides[3].Shapes[k];
                        }
                    }

                    if (MaintenanceRunner.UpperBound(shapes) > 0)
                    {
                        SortShapes(ref shapes, StringTable.Decode(26715), false);
                        if (shapes[1].HasTextFrame == MsoTriState.msoTrue)
                        {
                            MaintenanceRunner.MarkPassed(2852, true);
                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[1].TextFrame.TextRange.Text.ToString(), false), MaintenanceRunner.Chr(32), "");
                            // The first text on slide three is compared, ignoring case, with a
                            // decoded expected value after spaces are removed.
                            if ((text.ToLower() == StringTable.Decode(1184784).ToLower() || text.ToLower() == StringTable.Decode(1184784).ToLower()))
                            {
                                MaintenanceRunner.MarkPassed(2851, true);
                                score++;
                            }
                            else
                            {
                                failures = failures + MaintenanceRunner.FailMessage(2851, false);
                            }
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2852, false);

                        }
                    }
                    if (MaintenanceRunner.UpperBound(shapes) > 1)
                    {

                        if (shapes[2].HasTextFrame == MsoTriState.msoTrue)
                        {
                            MaintenanceRunner.MarkPassed(2854, true);
                            // Here CleanText gets true as its second argument and the raw Text
                            // value, unlike the other text checks. Spaces are still removed
                            // afterwards.
                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[2].TextFrame.TextRange.Text, true), MaintenanceRunner.Chr(32), "");
                            if ((text.ToLower() == StringTable.Decode(1184813).ToLower()))
                            {
                                MaintenanceRunner.MarkPassed(2853, true);
                                score++;
                            }
                            else
                            {
                                failures = failures + MaintenanceRunner.FailMessage(2853, false);
                            }
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2854, false);

                        }
                    }
                }
                // Ende┌Seite 3
                // seite 4
                if (SlideColorizer.Presentation.Slides.Count >= 4)
                {
                    shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                    shapeCount = 0;
                    // Slide four first checks its first text shape, with checks 2859 and 2858, and
                    // then counts its pictures in a second pass over the same shapes.
                    for (k = 1; k <= SlideColorizer.Presentation.Slides[4].Shapes.Count; k++)
                    {
                        if (SlideColorizer.Presentation.Slides[4].Shapes[k].HasTextFrame == MsoTriState.msoTrue)
                        {
                            shapeCount += 1;
                            Array.Resize(ref shapes, shapeCount + 1);
                            shapes[shapeCount] = SlideColorizer.Presentation.Slides[4].Shapes[k];
                        }
                    }
                    if (MaintenanceRunner.UpperBound(shapes) > 0)
                    {
                        SortShapes(ref shapes, StringTable.Decode(26715), false);
                        if (shapes[1].HasTextFrame == MsoTriState.msoTrue)
                        {
                            MaintenanceRunner.MarkPassed(2859, true);
                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[1].TextFrame.TextRange.Text.ToString(), false), MaintenanceRunner.Chr(32), "");
                            // Either of two decoded spellings is accepted, both compared ignoring
                            // case after spaces are removed.
                            if ((text.ToLower() == StringTable.Decode(1185097).ToLower() || text.ToLower() == StringTable.Decode(1185136).ToLower()))
                            {
                                MaintenanceRunner.MarkPassed(2858, true);
                                score++;
                            }
                            else
                            {
                                failures = failures + MaintenanceRunner.FailMessage(2858, false);
                            }
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2859, false);

                        }
                    }
                    // The picture pass starts again from an empty array. The text shapes gathered
                    // above are dropped, so a shape can count in both passes.
                    shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                    shapeCount = 0;
                    for (k = 1; k <= SlideColorizer.Presentation.Slides[4].Shapes.Count; k++)
                    {
                        // A shape counts as a picture if its type is msoPicture or if reading
                        // PictureFormat.ColorType does not throw. Shapes that throw on that
                        // property are skipped by the empty catch.
                        if (SlideColorizer.Presentation.Slides[4].Shapes[k].Type == MsoShapeType.msoPicture)
                        {
                            shapeCount += 1;
                            Array.Resize(ref shapes, shapeCount + 1);
                            shapes[shapeCount] = SlideColorizer.Presentation.Slides[4].Shapes[k];
                        }
                        else
                        {
                            try
                            {
                                // The value is read only to test whether the property is
                                // available. Reaching the next line means the shape is counted.
                                var colorType = SlideColorizer.Presentation.Slides[4].Shapes[k].PictureFormat.ColorType;
                                shapeCount = shapeCount + 1;
                                Array.Resize(ref shapes, shapeCount + 1);
                                shapes[shapeCount] = SlideColorizer.Presentation.Slides[4].Shapes[k];
                            }
                            catch
                            {
                            }
                        }
                    }


                    // This array uses slots 1 and 2 and leaves slot 0 empty, matching the 1-based
                    // layout that SortShapes receives everywhere else.
                    var lastPictures = new Microsoft.Office.Interop.PowerPoint.Shape[3];
                    // Check 2864 means at least one picture was found and scores nothing. With
                    // none, only 2864 fails and 2863 is not recorded.
                    if (MaintenanceRunner.UpperBound(shapes) > 0)
                    {
                        MaintenanceRunner.MarkPassed(2864, true);
                        // Pictures are sorted by a different decoded key than the text shapes.
                        SortShapes(ref shapes, StringTable.Decode(26632), false);
                        // The point requires exactly four pictures, so an upper bound of 4. With
                        // three or five pictures, 2864 is marked but 2863 fails.
                        if (MaintenanceRunner.UpperBound(shapes) == 4)
                        {
                            MaintenanceRunner.MarkPassed(2863, true);
                            score++;
                            // The pictures in positions 3 and 4 under the first key are copied
                            // into slots 1 and 2 and reordered by the other decoded key.
                            lastPictures[1] = shapes[3];
                            lastPictures[2] = shapes[4];
                            SortShapes(ref lastPictures, StringTable.Decode(26715), false);
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2863, false);
                        }
                    }
                    else
                    {
                        failures = failures + MaintenanceRunner.FailMessage(2864, false);
                    }
                }
                // ENDE Seite 4
                // seite 5
                if (SlideColorizer.Presentation.Slides.Count >= 5)
                {
                    // Slide five checks one text shape, with checks 2866 and 2865, then runs a
                    // picture pass like slide four's with the two sort keys swapped.
                    shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                    shapeCount = 0;
                    for (k = 1; k <= SlideColorizer.Presentation.Slides[5].Shapes.Count; k++)
                    {
                        if (SlideColorizer.Presentation.Slides[5].Shapes[k].HasTextFrame == MsoTriState.msoTrue)
                        {
                            shapeCount += 1;
                            Array.Resize(ref shapes, shapeCount + 1);
                            shapes[shapeCount] = SlideColorizer.Presentation.Slides[5].Shapes[k];
                        }
                    }
                    if (MaintenanceRunner.UpperBound(shapes) > 0)
                    {
                        SortShapes(ref shapes, StringTable.Decode(26715), false);
                        // If the first sorted shape has no text frame, the failure text of check
                        // 2865 is appended, the same number the text comparison uses.
                        if (shapes[1].HasTextFrame == MsoTriState.msoTrue)
                        {
                            MaintenanceRunner.MarkPassed(2866, true);
                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[1].TextFrame.TextRange.Text.ToString(), false), MaintenanceRunner.Chr(32), "");
                            if (text.ToLower() == StringTable.Decode(1185175).ToLower())
                            {
                                MaintenanceRunner.MarkPassed(2865, true);
                                score++;
                            }
                            else
                            {
                                failures = failures + MaintenanceRunner.FailMessage(2865, false);
                            }
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2865, false);

                        }
                    }
                    //			'Bild
                    shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                    // The picture collection starts over from an empty array and uses the same two
                    // tests as slide four: type msoPicture, or a PictureFormat.ColorType that can
                    // be read.
                    shapeCount = 0;
                    for (k = 1; k <= SlideColorizer.Presentation.Slides[5].Shapes.Count; k++)
                    {
                        if (SlideColorizer.Presentation.Slides[5].Shapes[k].Type == MsoShapeType.msoPicture)
                        {
                            shapeCount += 1;
                            Array.Resize(ref shapes, shapeCount + 1);
                            shapes[shapeCount] = SlideColorizer.Presentation.Slides[5].Shapes[k];
                        }
                        else
                        {
                            try
                            {
                                var colorType = SlideColorizer.Presentation.Slides[5].Shapes[k].PictureFormat.ColorType;
                                shapeCount = shapeCount + 1;
                                Array.Resize(ref shapes, shapeCount + 1);
                                shapes[shapeCount] = SlideColorizer.Presentation.Slides[5].Shapes[k];
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Check 2871 means at least one picture exists and scores nothing. Exactly
                    // four pictures are then needed for check 2870.
                    if (MaintenanceRunner.UpperBound(shapes) > 0)
                    {
                        MaintenanceRunner.MarkPassed(2871, true);
                        // This is the mirror of slide four. Here the text-shape key sorts first,
                        // the pictures in positions 1 and 2 are copied, and those two are
                        // reordered by the picture key.
                        SortShapes(ref shapes, StringTable.Decode(26715), false);
                        // This array is created even when the count check fails, and it keeps the
                        // 1-based layout with slot 0 empty.
                        var firstPictures = new Microsoft.Office.Interop.PowerPoint.Shape[3];
                        if (MaintenanceRunner.UpperBound(shapes) == 4)
                        {
                            MaintenanceRunner.MarkPassed(2870, true);
                            score++;
                            firstPictures[1] = shapes[1];
                            firstPictures[2] = shapes[2];
                            SortShapes(ref firstPictures, StringTable.Decode(26632), false);
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2870, false);
                        }
                    }
                    else
                    {
                        failures = failures + MaintenanceRunner.FailMessage(2871, false);
                    }
                }

                // ENDE Seite 5
                // seite 6
                if (SlideColorizer.Presentation.Slides.Count >= 6)
                {
                    // Slide six checks its first text shape with checks 2873 and 2872, then looks
                    // for a video.
                    shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                    shapeCount = 0;
                    for (k = 1; k <= SlideColorizer.Presentation.Slides[6].Shapes.Count; k++)
                    {
                        if (SlideColorizer.Presentation.Slides[6].Shapes[k].HasTextFrame == MsoTriState.msoTrue)
                        {
                            shapeCount += 1;
                            Array.Resize(ref shapes, shapeCount + 1);
                            shapes[shapeCount] = SlideColorizer.Presentation.Slides[6].Shapes[k];
                        }
                    }
                    if (MaintenanceRunner.UpperBound(shapes) > 0)
                    {
                        SortShapes(ref shapes, StringTable.Decode(26715), false);
                        if (shapes[1].HasTextFrame == MsoTriState.msoTrue)
                        {
                            MaintenanceRunner.MarkPassed(2873, true);
                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[1].TextFrame.TextRange.Text.ToString(), false), MaintenanceRunner.Chr(32), "");
                            if ((text.ToLower() == StringTable.Decode(1185212).ToLower()))
                            {
                                MaintenanceRunner.MarkPassed(2872, true);
                                score++;
                            }
                            else
                            {
                                failures = failures + MaintenanceRunner.FailMessage(2872, false);
                            }
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2873, false);
                        }
                    }
                    //		Video
                    targetShape = null;
                    // Only the first media shape in collection order is examined. Any later media
                    // shapes on the slide are ignored.
                    for (k = 1; k <= SlideColorizer.Presentation.Slides[6].Shapes.Count; k++)
                    {
                        if (SlideColorizer.Presentation.Slides[6].Shapes[k].Type == Microsoft.Office.Core.MsoShapeType.msoMedia)
                        {
                            targetShape = SlideColorizer.Presentation.Slides[6].Shapes[k];
                            break;
                        }
                    }
                    if (!(targetShape == null))
                    {
                        // Check 2876 only records that a media shape exists and gives no point.
                        // Without one, 2876 fails and the movie and link checks are not recorded.
                        MaintenanceRunner.MarkPassed(2876, true);
                        // Reading MediaType or LinkFormat can throw, for example on a shape that
                        // has no link. Any exception here appends the 2875 failure text, even when
                        // the movie-type point was already given just before the link was read.
                        try
                        {
                            // The media must be a movie to earn 2875. Sound media fails that
                            // check, and the link check then is not run.
                            if (targetShape.MediaType == Microsoft.Office.Interop.PowerPoint.PpMediaType.ppMediaTypeMovie)
                            {
                                MaintenanceRunner.MarkPassed(2875, true);
                                score++;
                                // The movie must be linked to one decoded file under the database
                                // folder, and the full paths are compared ignoring case. A link to
                                // any other location fails 2874 while 2875 keeps its point.
                                if (targetShape.LinkFormat.SourceFullName.ToString().ToLower() == (StateHolder.DatabasePath + StringTable.Decode(1185223)).ToLower())
                                {
                                    MaintenanceRunner.MarkPassed(2874, true);
                                    score++;
                                }
                                else
                                {
                                    failures = failures + MaintenanceRunner.FailMessage(2874, false);
                                }
                            }
                            else
                            {
                                failures = failures + MaintenanceRunner.FailMessage(2875, false);
                            }
                        }
                        catch
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2875, false);
                        }
                    }
                    else
                    {
                        failures = failures + MaintenanceRunner.FailMessage(2876, false);
                    }
                }
                //Ende┌Seite 6
                // seite 7
                if (SlideColorizer.Presentation.Slides.Count >= 7)
                {
                    // Slide seven checks its first text shape with checks 2883 and 2882, then
                    // finds and grades a chart.
                    shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                    shapeCount = 0;
                    for (k = 1; k <= SlideColorizer.Presentation.Slides[7].Shapes.Count; k++)
                    {
                        if (SlideColorizer.Presentation.Slides[7].Shapes[k].HasTextFrame == MsoTriState.msoTrue)
                        {
                            shapeCount += 1;
                            Array.Resize(ref shapes, shapeCount + 1);
                            shapes[shapeCount] = SlideColorizer.Presentation.Slides[7].Shapes[k];
                        }
                    }
                    if (MaintenanceRunner.UpperBound(shapes) > 0)
                    {
                        SortShapes(ref shapes, StringTable.Decode(26715), false);
                        if (shapes[1].HasTextFrame == MsoTriState.msoTrue)
                        {
                            MaintenanceRunner.MarkPassed(2883, true);
                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[1].TextFrame.TextRange.Text.ToString(), false), MaintenanceRunner.Chr(32), "");
                            if (text.ToLower() == StringTable.Decode(1185288).ToLower())
                            {
                                MaintenanceRunner.MarkPassed(2882, true);
                                score++;
                            }
                            else
                            {
                                failures = failures + MaintenanceRunner.FailMessage(2882, false);
                            }
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2883, false);
                        }
                    }
                    //		Diagramm

                    targetShape = null;
                    // The chart shape is the first shape in collection order that passes any of
                    // three tests: an embedded OLE object, HasChart true, or an OLE object whose
                    // decoded property parses as an integer. Shapes that fail all three, or throw,
                    // are skipped.
                    for (k = 1; k <= SlideColorizer.Presentation.Slides[7].Shapes.Count; k++)
                    {
                        if (SlideColorizer.Presentation.Slides[7].Shapes[k].Type == MsoShapeType.msoEmbeddedOLEObject)
                        {
                            targetShape = SlideColorizer.Presentation.Slides[7].Shapes[k];
                            break;
                        }
                        else
                        {
                            if (SlideColorizer.Presentation.Slides[7].Shapes[k].HasChart == MsoTriState.msoTrue)
                            {
                                targetShape = SlideColorizer.Presentation.Slides[7].Shapes[k];
                                break;

                            }
                        }
                        try
                        {
                            // The parsed value only serves as a successful probe. matchCount is
                            // reset to 0 before the XML attributes are counted, so this value
                            // never reaches the check for 2885.
                            matchCount = int.Parse(MaintenanceRunner.GetProperty(SlideColorizer.Presentation.Slides[7].Shapes[k].OLEFormat.Object, StringTable.Decode(323386)).ToString());
                            targetShape = SlideColorizer.Presentation.Slides[7].Shapes[k];
                            break;

                        }
                        catch
                        {
                        }
                    }
                    // Without a chart shape, only the failure of check 2887 is recorded. Checks
                    // 2884, 2885 and 2886 are then neither marked nor failed.
                    if (!(targetShape == null))
                    {
                        // Check 2137 marks that a chart shape was found and gives no point.
                        MaintenanceRunner.MarkPassed(2137, true);


                        PowerPoint.Chart chart = null;
                        // With any of the four flags set, the slide and then the shape are
                        // selected and Refresh runs before the shape's Chart property is read.
                        // Without the flags, the chart comes from the OLE object instead, through
                        // a decoded property in the Classic state or by a direct cast in other
                        // states.
                        if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                        {
                            SlideColorizer.Presentation.Slides[7].Select();
                            targetShape.Select(MsoTriState.msoTrue);
                            MemoryCleaner.Refresh();
                            chart = targetShape.Chart;
                        }
                        else
                        {
                            if (StateHolder.CurrentState == Difficulty.PrinterStates.Classic)
                            {
                                chart = (PowerPoint.Chart)MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185341));

                            }
                            else
                            {
                                chart = (PowerPoint.Chart)targetShape.OLEFormat.Object;

                            }
                        }
                        // The chart type must be exactly xlColumnClustered. Stacked or bar
                        // variants fail check 2884.
                        if (chart.ChartType == XlChartType.xlColumnClustered)
                        {
                            MaintenanceRunner.MarkPassed(2884, true);
                            score++;
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2884, false);
                        }
                        // The flagged path checks the chart data in the saved file rather than
                        // through the object model. This needs a save, a copy and an extraction,
                        // in that order.
                        if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                        {
                            // Saving writes the open deck to disk first, so the copy made next
                            // contains the chart as it currently is in PowerPoint.
                            SlideColorizer.Presentation.Save();
                            try
                            {
                                // An existing target is overwritten. A failed copy is ignored,
                                // and extraction then works on whatever file is at that path.
                                File.Copy(SlideColorizer.Presentation.FullName, StateHolder.DatabasePath + StringTable.Decode(1185360), true);
                            }
                            catch
                            {

                            }



                            // The copy is unpacked into the freshly cleared extraction folder, and
                            // entry 7 of DynamicCallSites.Batch is then consulted. The XML is read
                            // only when that entry lists exactly one file.
                            if (DynamicCallSites.ExtractPackage(StateHolder.DatabasePath + StringTable.Decode(1185360), extractFolder) == true)
                            {
                                if (DynamicCallSites.Batch.Entries[7].FileCount == 1)
                                {
                                    // Files are indexed from 1 here as well. The file is loaded as
                                    // an MSXML DOM document, and the same file is read again as
                                    // raw text further down.
                                    MSXML.DOMDocument chartDocument = DynamicCallSites.LoadXmlDocument(extractFolder + StringTable.Decode(1156725) + DynamicCallSites.Batch.Entries[7].Files[1].Name);
                                    matchCount = 0;
                                    // matchCount counts how many of the seven chart attributes match their
                                    // expected values. The data check passes only when matchCount reaches
                                    // exactly 7 and the ordered marker search also succeeded.
                                    var chartNode = DynamicCallSites.FindNode(chartDocument, StringTable.Decode(371208), StringTable.Decode(371293), StringTable.Decode(1156977), StringTable.Decode(360770), StringTable.Decode(16172));
                                    // Each of these seven lines follows a decoded path from
                                    // chartNode whose last step differs, reads one decoded
                                    // attribute, and adds one on a match. The match uses string
                                    // equality, so it is case-sensitive, unlike the text checks on
                                    // the slides.
                                    if (DynamicCallSites.GetAttributeValue(DynamicCallSites.FindChildNode(chartNode, StringTable.Decode(1157423), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(16172)), StringTable.Decode(1157490)) == StringTable.Decode(118619)) matchCount++;
                                    if (DynamicCallSites.GetAttributeValue(DynamicCallSites.FindChildNode(chartNode, StringTable.Decode(1157423), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(16461)), StringTable.Decode(1157490)) == StringTable.Decode(37246)) matchCount++;
                                    if (DynamicCallSites.GetAttributeValue(DynamicCallSites.FindChildNode(chartNode, StringTable.Decode(1157423), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(38012)), StringTable.Decode(1157490)) == StringTable.Decode(37275)) matchCount++;
                                    if (DynamicCallSites.GetAttributeValue(DynamicCallSites.FindChildNode(chartNode, StringTable.Decode(1157423), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(37978)), StringTable.Decode(1157490)) == StringTable.Decode(37158)) matchCount++;
                                    if (DynamicCallSites.GetAttributeValue(DynamicCallSites.FindChildNode(chartNode, StringTable.Decode(1157423), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(38577)), StringTable.Decode(1157490)) == StringTable.Decode(37586)) matchCount++;
                                    if (DynamicCallSites.GetAttributeValue(DynamicCallSites.FindChildNode(chartNode, StringTable.Decode(1157423), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(70787)), StringTable.Decode(1157490)) == StringTable.Decode(357144)) matchCount++;
                                    if (DynamicCallSites.GetAttributeValue(DynamicCallSites.FindChildNode(chartNode, StringTable.Decode(1157423), StringTable.Decode(1157474), StringTable.Decode(1157483), StringTable.Decode(192754)), StringTable.Decode(1157490)) == StringTable.Decode(37453)) matchCount++;
                                    markersInOrder = false;
                                    // The extracted file is stored as raw text in the shared
                                    // ProcessTextReader.Content, so the marker search also sees
                                    // text outside the nodes that were parsed.
                                    ProcessTextReader.Content = MaintenanceRunner.ReadAllText(extractFolder + StringTable.Decode(1156725) + DynamicCallSites.Batch.Entries[7].Files[1].Name);
                                    // Looks for seven markers in the raw chart file, in order.
                                    // Each search starts at the previous hit, and the next marker
                                    // counts only if it lies strictly after it (markerPosition > lastPosition). markersInOrder
                                    // becomes true only when all seven are found in sequence, so a
                                    // missing or misplaced marker stops the chain.
                                    int markerPosition = MaintenanceRunner.InStr(1, ProcessTextReader.Content, StringTable.Decode(1185415), 1);
                                    // For example, if the first marker is at 120 and the second at
                                    // 340, lastPosition becomes 120 and then 340, and the third
                                    // search starts at 340. If the second marker is absent, InStr
                                    // returns 0, which is not greater than 120, so the chain stops
                                    // and markersInOrder stays false.
                                    if (markerPosition > 0)
                                    {
                                        lastPosition = markerPosition;
                                        markerPosition = MaintenanceRunner.InStr(lastPosition, ProcessTextReader.Content, StringTable.Decode(1185446), 1);
                                        if (markerPosition > lastPosition)
                                        {
                                            lastPosition = markerPosition;
                                            markerPosition = MaintenanceRunner.InStr(lastPosition, ProcessTextReader.Content, StringTable.Decode(1185477), 1);
                                            if (markerPosition > lastPosition)
                                            {
                                                lastPosition = markerPosition;
                                                markerPosition = MaintenanceRunner.InStr(lastPosition, ProcessTextReader.Content, StringTable.Decode(1185508), 1);
                                                if (markerPosition > lastPosition)
                                                {
                                                    lastPosition = markerPosition;
                                                    markerPosition = MaintenanceRunner.InStr(lastPosition, ProcessTextReader.Content, StringTable.Decode(1185539), 1);
                                                    if (markerPosition > lastPosition)
                                                    {
                                                        lastPosition = markerPosition;
                                                        markerPosition = MaintenanceRunner.InStr(lastPosition, ProcessTextReader.Content, StringTable.Decode(1185570), 1);
                                                        if (markerPosition > lastPosition)
                                                        {
                                                            lastPosition = markerPosition;
                                                            markerPosition = MaintenanceRunner.InStr(lastPosition, ProcessTextReader.Content, StringTable.Decode(1185601), 1);
                                                            if (markerPosition > lastPosition) markersInOrder = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // This test runs whenever the flags are set. If extraction failed, or
                            // entry 7 did not hold exactly one file, markersInOrder is still false
                            // and check 2885 fails.
                            if (matchCount == 7 && markersInOrder != false)
                            {
                                MaintenanceRunner.MarkPassed(2885, true);
                                score++;
                            }
                            else
                            {
                                failures = failures + MaintenanceRunner.FailMessage(2885, false);
                            }
                        }
                        else
                        {
                            // Without the flags, the chart values are read through late-bound
                            // property access and joined into one string with no separators. The
                            // whole string must equal one of the decoded expected values.
                            text = "";
                            if (StateHolder.CurrentState == Difficulty.PrinterStates.Classic)
                            {
                                // In the Classic state each index from 1 to 3 builds seven
                                // property names from decoded prefixes, the index and a decoded
                                // ending. Three indexes times seven reads give 21 values appended
                                // in that order.
                                for (k = 1; k <= 3; k++)
                                {
                                    text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185632) + k.ToString() + StringTable.Decode(16030)).ToString();
                                    text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185675) + k.ToString() + StringTable.Decode(16030)).ToString();
                                    text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185718) + k.ToString() + StringTable.Decode(16030)).ToString();
                                    text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185761) + k.ToString() + StringTable.Decode(16030)).ToString();
                                    text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185804) + k.ToString() + StringTable.Decode(16030)).ToString();
                                    text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185847) + k.ToString() + StringTable.Decode(16030)).ToString();
                                    text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185890) + k.ToString() + StringTable.Decode(16030)).ToString();
                                }
                            }
                            else
                            {
                                // Outside the Classic state, the values are read from
                                // chart.Application with indexes 0 to 2 and other decoded names. A
                                // null result adds nothing to text because of the null-conditional
                                // ToString.
                                for (k = 0; k <= 2; k++)
                                {
                                    text = text + MaintenanceRunner.GetProperty(chart.Application, StringTable.Decode(1185933) + k.ToString() + StringTable.Decode(16030))?.ToString();
                                    text = text + MaintenanceRunner.GetProperty(chart.Application, StringTable.Decode(1185968) + k.ToString() + StringTable.Decode(16030))?.ToString();
                                    text = text + MaintenanceRunner.GetProperty(chart.Application, StringTable.Decode(1186003) + k.ToString() + StringTable.Decode(16030))?.ToString();
                                    text = text + MaintenanceRunner.GetProperty(chart.Application, StringTable.Decode(1186038) + k.ToString() + StringTable.Decode(16030))?.ToString();
                                    text = text + MaintenanceRunner.GetProperty(chart.Application, StringTable.Decode(1186073) + k.ToString() + StringTable.Decode(16030))?.ToString();
                                    text = text + MaintenanceRunner.GetProperty(chart.Application, StringTable.Decode(1186108) + k.ToString() + StringTable.Decode(16030))?.ToString();
                                    text = text + MaintenanceRunner.GetProperty(chart.Application, StringTable.Decode(1186143) + k.ToString() + StringTable.Decode(16030))?.ToString();
                                }
                                // If all 21 reads added nothing, text is still empty and the OLE
                                // object is read the Classic way instead, with indexes 1 to 3.
                                if (text == "")
                                {
                                    for (k = 1; k <= 3; k++)
                                    {
                                        text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185632) + k.ToString() + StringTable.Decode(16030)).ToString();
                                        text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185675) + k.ToString() + StringTable.Decode(16030)).ToString();
                                        text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185718) + k.ToString() + StringTable.Decode(16030)).ToString();
                                        text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185761) + k.ToString() + StringTable.Decode(16030)).ToString();
                                        text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185804) + k.ToString() + StringTable.Decode(16030)).ToString();
                                        text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185847) + k.ToString() + StringTable.Decode(16030)).ToString();
                                        text = text + MaintenanceRunner.GetProperty(targetShape.OLEFormat.Object, StringTable.Decode(1185890) + k.ToString() + StringTable.Decode(16030)).ToString();
                                    }
                                }
                            }
                            if (StateHolder.CurrentState == Difficulty.PrinterStates.Classic)
                            {
                                // The Classic state accepts two decoded joined strings, compared
                                // ignoring case.
                                if (text.ToLower() == StringTable.Decode(1186178).ToLower() || text.ToLower() == StringTable.Decode(1186275).ToLower())
                                {
                                    MaintenanceRunner.MarkPassed(2885, true);
                                    score++;
                                }
                                else
                                {
                                    failures = failures + MaintenanceRunner.FailMessage(2885, false);
                                }
                            }
                            else
                            {
                                // Other states accept three decoded joined strings, including both
                                // Classic ones, so either reading route can produce a match.
                                if ((text.ToLower() == StringTable.Decode(1186338).ToLower()) || (text.ToLower() == StringTable.Decode(1186275).ToLower()) || (text.ToLower() == StringTable.Decode(1186178).ToLower()))
                                {
                                    MaintenanceRunner.MarkPassed(2885, true);
                                    score++;
                                }
                                else
                                {
                                    failures = failures + MaintenanceRunner.FailMessage(2885, false);
                                }
                            }
                        }
                        // This runs on both paths after check 2885. The primary value axis must
                        // start at exactly 1000 and end at exactly 1900. For example, a scale from
                        // 1000 to 2000 fails check 2886.
                        if (((PowerPoint.Axis)chart.Axes(PowerPoint.XlAxisType.xlValue, Microsoft.Office.Interop.PowerPoint.XlAxisGroup.xlPrimary)).MinimumScale == 1000 && ((PowerPoint.Axis)chart.Axes(PowerPoint.XlAxisType.xlValue, Microsoft.Office.Interop.PowerPoint.XlAxisGroup.xlPrimary)).MaximumScale == 1900)
                        {
                            MaintenanceRunner.MarkPassed(2886, true);
                            score++;
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2886, false);
                        }
                    }
                    else
                    {
                        failures = failures + MaintenanceRunner.FailMessage(2887, false);
                    }
                }
                // Seite 8
                if (SlideColorizer.Presentation.Slides.Count >= 8)
                {
                    // Slide eight checks its first text shape with checks 2889 and 2888, then its
                    // master graphics setting.
                    shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
                    shapeCount = 0;
                    for (k = 1; k <= SlideColorizer.Presentation.Slides[8].Shapes.Count; k++)
                    {
                        if (SlideColorizer.Presentation.Slides[8].Shapes[k].HasTextFrame == MsoTriState.msoTrue)
                        {
                            shapeCount += 1;
                            Array.Resize(ref shapes, shapeCount + 1);
                            shapes[shapeCount] = SlideColorizer.Presentation.Slides[8].Shapes[k];
                        }
                    }
                    if (MaintenanceRunner.UpperBound(shapes) > 0)
                    {
                        SortShapes(ref shapes, StringTable.Decode(26715), false);
                        if (shapes[1].HasTextFrame == MsoTriState.msoTrue)
                        {
                            MaintenanceRunner.MarkPassed(2889, true);
                            text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(shapes[1].TextFrame.TextRange.Text.ToString(), false), MaintenanceRunner.Chr(32), "");
                            if (text.ToLower() == StringTable.Decode(1186508).ToLower())
                            {
                                MaintenanceRunner.MarkPassed(2888, true);
                                score++;
                            }
                            else
                            {
                                failures = failures + MaintenanceRunner.FailMessage(2888, false);
                            }
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(2889, false);
                        }
                    }
                    // DisplayMasterShapes false means the slide hides the background objects of
                    // its master. Only that setting earns check 2890.
                    if (SlideColorizer.Presentation.Slides[8].DisplayMasterShapes == MsoTriState.msoFalse)
                    {
                        MaintenanceRunner.MarkPassed(2890, true);
                        score++;
                    }
                    else
                    {
                        failures = failures + MaintenanceRunner.FailMessage(2890, false);
                    }
                }
                // Checked once an open deck exists, whatever the slide count. The slide show must
                // be set to loop until stopped to earn check 2891.
                if (SlideColorizer.Presentation.SlideShowSettings.LoopUntilStopped == MsoTriState.msoTrue)
                {
                    MaintenanceRunner.MarkPassed(2891, true);
                    score++;
                }
                else
                {
                    failures = failures + MaintenanceRunner.FailMessage(2891, false);
                }
            }
            else
            {
                // This is the only failure recorded when no presentation could be found or opened.
                failures = failures + MaintenanceRunner.FailMessage(2142, false);
            }
            // Office sessions are closed on both paths, whether or not a deck opened, before any
            // result is reported.
            MaintenanceRunner.CloseOfficeSessions();
            // The result is reported only for one decoded Access version or in batch mode.
            // Otherwise the raw count of passed checks is returned unchanged.
            if (StateHolder.AccessVersion == StringTable.Decode(175247) || StateHolder.IsBatch)
            {
                // A run with no failure text that was not cancelled is raised to the task's
                // maximum score. For example, with a maximum of 20, a clean run reports 20 and
                // returns 20, whatever the raw count was.
                if (failures == "" && SlideColorizer.State.IsCancelled == false)
                {
                    score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    // The report text is the score followed by failures, which is empty on this
                    // branch. If the report does not succeed, the method returns 0 instead of the
                    // score.
                    if (ResultReporter.Report(taskNumber, score, score.ToString() + failures) == true) return score; else return 0;
                }
                else
                {
                    // With failures present, the text is finalized together with the shared flags,
                    // but nothing is reported and the raw score falls through to the return.
                    failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);
                }
            }
            // The return value is the raw number of points earned, or the maximum score or 0 from
            // the reporting branch above.
            return score;



        }
    }
}
