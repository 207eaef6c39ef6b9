/*
 * Grades one exam project by finding the open PowerPoint presentation whose name contains a
 * decoded prefix followed by the project number, saving it, and then running that project's checks
 * against the live object model. Each case builds an answers dictionary, and
 * StateHolder.AccessVersion picks the entry whose positionally indexed values supply the expected
 * texts and settings. A passing check sets a task's Grade to 1 on the DynamicBinder entry at
 * StateHolder.ResultIndex, and task grades are only ever raised to 1 here, never cleared. After
 * its checks, each case recounts the project Grade as the number of tasks with Grade above zero.
 * Projects 4 and 5 also save the file, unzip it into a folder under StateHolder.OutputFolder and
 * read its XML parts through DynamicCallSites for settings the object model does not expose
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using office = Microsoft.Office.Core;
using MSXML;
using System.Diagnostics;
using System.Threading;
using Microsoft.Office.Interop.PowerPoint;
using System.IO;
using System.Windows.Media.Imaging;
namespace Validation{
    internal partial class ExcelGrader {

        /// <summary>
        /// Grades one practice project of exam 16513 against the open presentation and writes each
        /// task's pass flag and the project total into the results entry at
        /// StateHolder.ResultIndex. projectNumber is 1-based and selects both the switch case and
        /// Projects[projectNumber - 1]. Numbers outside 1 to 7 change nothing. The method always
        /// returns 0, so results are read from DynamicBinder and not from the return value.
        /// </summary>
        private int GradeExam16513(int examIndex, int projectNumber)
        {

            // Stays null when no open presentation matches. Each case tests for null before
            // grading, and the save block below swallows the exception that a null reference
            // raises there.
            Presentation presentation = null;

            // ConnectPowerPoint fills the class-level presentations and powerPointApp fields by
            // reference. Project 3 later walks the same presentations collection to close another
            // open file.
            ConnectPowerPoint(ref presentations, ref powerPointApp);
            if (presentations != null)
            {
                if (presentations.Count > 0)
                {
                    foreach (Presentation candidate in presentations)
                    {
                        // Only FullName is lowercased, so the decoded text has to be lowercase for
                        // a match. The project number is appended as text, so project 3 looks for
                        // the decoded prefix followed by "3". The first match in collection order
                        // is taken and the loop stops.
                        if (candidate.FullName.ToLower().Contains(StringTable.Decode(729059) + projectNumber.ToString()))
                        {
                            presentation = candidate;
                            break;
                        }
                    }
                }
            }
            // Alerts are suppressed so that Save cannot stop on a dialog. Any failure in this
            // block, including one from a null presentation or a null application, is swallowed
            // and grading goes on with whatever the file holds.
            try
            {
                powerPointApp.DisplayAlerts = PpAlertLevel.ppAlertsNone;
                presentation.Save();
                Stopwatch sw = new Stopwatch();
                sw.Start();
                // Polls every 100 ms until PowerPoint reports the file as saved or 4000 ms pass. A
                // timeout is not treated as an error: grading simply starts with the in-memory
                // state.
                while (presentation.Saved != office.MsoTriState.msoTrue && sw.ElapsedMilliseconds < 4 * 1000)
                {
                    MemoryCleaner.Refresh();
                    Thread.Sleep(100);
                }
                sw.Stop();

            }
            catch { }

            // Alerts are restored in a separate try, so they come back even when the save block
            // threw partway through.
            try
            {
                powerPointApp.DisplayAlerts = PpAlertLevel.ppAlertsAll;
            }
            catch { }

            // Each case replaces this with its own three-entry table, and all later lookups go
            // through answers[StateHolder.AccessVersion]. A version string that matches none of
            // the keys makes the indexer throw KeyNotFoundException.
            Dictionary<string, object[]> answers = null;

            switch (projectNumber)
            {
                case 1:
                    // The first entry holds only a one-element array. The other two are parallel
                    // arrays, read by position: 0 is slide 2's text, 1 is the custom show name, 2
                    // is the slide IDs, 3 is a slide title, and 4 is the transition effect.
                    answers = new Dictionary<string, object[]>();
                    answers.Add(StringTable.Decode(1986), new object[] { "" });
                    // Element 2 is a nested object array whose first value is a 0 placeholder, so
                    // the expected IDs begin at index 1. Element 4 is stored boxed and cast back
                    // to PpEntryEffect when the transitions are compared.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(729098), StringTable.Decode(729143), new object[] { 0, 257, 259, 260, 261 }, StringTable.Decode(729158), (PpEntryEffect)3909 });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(729203), StringTable.Decode(729143), new object[] { 0, 257, 259, 260, 261 }, StringTable.Decode(729226), (PpEntryEffect)3909 });
                    if (presentation != null)
                    {
                        // Slides is 1-based. Tasks[0] passes when the first slide has no
                        // hyperlinks at all, including when it never had any.
                        if (presentation.Slides[1].Hyperlinks.Count == 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                        }

                        // Shapes[1] is the first shape in z-order. Its whole text must equal
                        // answer 0 exactly, case included, with no trimming.
                        if (presentation.Slides.Count >= 2)
                        {
                            if (presentation.Slides[2].Shapes[1].HasTextFrame == office.MsoTriState.msoTrue)
                            {
                                if (presentation.Slides[2].Shapes[1].TextFrame.HasText == office.MsoTriState.msoTrue)
                                {
                                    if (presentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.Equals(((object[])answers[StateHolder.AccessVersion])[0].ToString()))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                        }

                        // There must be exactly one custom show, its name must equal answer 1
                        // ignoring case, and it must list exactly four slides.
                        if (presentation.SlideShowSettings.NamedSlideShows.Count == 1)
                        {
                            if (String.Compare(presentation.SlideShowSettings.NamedSlideShows[1].Name,
                                ((object[])answers[StateHolder.AccessVersion])[1].ToString(), true) == 0)
                            {
                                if (presentation.SlideShowSettings.NamedSlideShows[1].Count == 4)
                                {
                                    Array slideIds = (Array)presentation.SlideShowSettings.NamedSlideShows[1].SlideIDs;
                                    int matches = 0;
                                    // Comparison is position by position, and the offset from
                                    // GetLowerBound lets the loop work whatever the array's base.
                                    // The same four IDs in another order fail: for example, {257,
                                    // 260, 259, 261} gives only 2 matches.
                                    for (int i = 0; i < slideIds.Length; i++)
                                    {
                                        if (slideIds.GetValue(slideIds.GetLowerBound(0) + i).Equals((((object[])answers[StateHolder.AccessVersion])[2] as object[])[i + 1]))
                                        {
                                            matches++;
                                        }
                                    }
                                    // Because the count above is fixed at 4 and matches must equal
                                    // the array length, all 4 IDs have to line up. SlideIDs starts
                                    // at 1 and the answer's leading 0 is padding, so IDs {257, 259,
                                    // 260, 261} are compared with entries 1 to 4 of {0, 257, 259,
                                    // 260, 261}.
                                    if (matches == slideIds.Length)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                    }
                                }
                            }
                        }

                        // Counts the slides that are not hidden and whose transition effect equals
                        // answer 4. Tasks[5] needs that count to be exactly 8.
                        Int32 visibleWithEffect = 0;
                        foreach (Slide slide in presentation.Slides)
                        {
                            // Only slides with exactly four shapes whose first shape's text equals
                            // answer 3, ignoring case, are searched for the chart and the table.
                            if (slide.Shapes.Count == 4)
                            {
                                if (slide.Shapes[1].HasTextFrame == office.MsoTriState.msoTrue)
                                {
                                    if (slide.Shapes[1].TextFrame.HasText == office.MsoTriState.msoTrue)
                                    {
                                        if (String.Compare(slide.Shapes[1].TextFrame.TextRange.Text, ((object[])answers[StateHolder.AccessVersion])[3].ToString(), true) == 0)
                                        {
                                            foreach (Shape shape in slide.Shapes)
                                            {
                                                if (shape.HasChart == office.MsoTriState.msoTrue)
                                                {
                                                    // Whatever the series count, and even if reading the
                                                    // series throws, Tasks[3] ends at 1 once a shape on
                                                    // a qualifying slide holds a clustered 3-D bar
                                                    // chart, because the assignment after the try runs
                                                    // in every case.
                                                    if (shape.Chart.ChartType == office.XlChartType.xl3DBarClustered)
                                                    {
                                                        try
                                                        {
                                                            if (((SeriesCollection)shape.Chart.SeriesCollection(Type.Missing)).Count == 1)
                                                            {
                                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                                            }
                                                        }
                                                        catch
                                                        {
                                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                                        }

                                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                                    }
                                                }

                                                if (shape.HasTable == office.MsoTriState.msoTrue)
                                                {
                                                    // The table must have six rows, and its first row
                                                    // must be within 0.5 pt of 56.5, exclusive. For
                                                    // example, 56.8 passes, while 57.0 gives a
                                                    // difference of exactly 0.5 and fails.
                                                    if (shape.Table.Rows.Count == 6)
                                                    {
                                                        if (Math.Abs(shape.Table.Rows[1].Height - 56.5) < 0.5)
                                                        {
                                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }

                            // Hidden slides are not counted. The boxed answer 4 is cast back to
                            // PpEntryEffect, so the comparison is between enum values and not
                            // between objects.
                            if (slide.SlideShowTransition.Hidden == office.MsoTriState.msoFalse)
                            {
                                if (slide.SlideShowTransition.EntryEffect == (PpEntryEffect)((object[])answers[StateHolder.AccessVersion])[4])
                                {
                                    visibleWithEffect++;
                                }
                            }
                        }
                        // The count must be exactly 8, so nine visible slides with the same effect
                        // fail as well.
                        if (visibleWithEffect == 8)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                        }

                        // Final reflects the presentation's marked-as-final state, and Tasks[6]
                        // passes when it is set.
                        if (presentation.Final)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
                        }

                        // Recounts from zero so the total matches the current task flags. Tasks
                        // set to 1 earlier stay at 1 and are counted again. For example, if tasks
                        // 0, 2 and 6 hold 1, Grade becomes 3. In this case the recount sits inside
                        // the null check, so a missing presentation leaves the previous total as
                        // it was.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (task.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }

                    }

                    break;
                case 2:
                    answers = new Dictionary<string, object[]>();
                    // Positions in the chosen array: 0 to 3 are the title and body texts for
                    // slides 1 and 2, 4 and 5 are two slide titles, 6 and 7 are the SmartArt
                    // layout and quick style names, 8 is a picture name fragment, 9 is a node
                    // text, and 10 is a comment text. Positions 8 and 10 use the same table
                    // entries in both versions.
                    answers.Add(StringTable.Decode(1986), new object[] { "" });
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(729301), StringTable.Decode(729320), StringTable.Decode(729337), StringTable.Decode(729370), StringTable.Decode(729700), StringTable.Decode(729727), StringTable.Decode(729778), StringTable.Decode(729819), StringTable.Decode(492901), StringTable.Decode(729836), StringTable.Decode(175247) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(729849), StringTable.Decode(729872), StringTable.Decode(729895), StringTable.Decode(729904), StringTable.Decode(730220), StringTable.Decode(730259), StringTable.Decode(730314), StringTable.Decode(730359), StringTable.Decode(492901), StringTable.Decode(730374), StringTable.Decode(175247) });

                    if (presentation != null)
                    {
                        // The first two slides are checked as a pair. Both title texts are trimmed
                        // and compared ignoring case.
                        if (presentation.Slides.Count >= 2)
                        {
                            // One counter covers both slides. After slide 1 it can reach at most
                            // 2, and Tasks[0] later needs all four texts, so it needs 4.
                            int matches = 0;
                            Slide checkedSlide = null;
                            // checkedSlide is assigned only inside this branch, and matches can
                            // rise only here. So when matches reaches 2 below, checkedSlide is
                            // already slide 1.
                            if (presentation.Slides[1].Shapes.Count == 2)
                            {
                                checkedSlide = presentation.Slides[1];
                                if (checkedSlide.Shapes[1].HasTextFrame == office.MsoTriState.msoTrue)
                                {
                                    if (checkedSlide.Shapes[1].TextFrame.HasText == office.MsoTriState.msoTrue)
                                    {
                                        if (String.Compare(checkedSlide.Shapes[1].TextFrame.TextRange.Text.Trim(), ((object[])answers[StateHolder.AccessVersion])[0].ToString(), true) == 0)
                                        {
                                            matches++;
                                        }
                                    }
                                }

                                if (checkedSlide.Shapes[2].HasTextFrame == office.MsoTriState.msoTrue)
                                {
                                    if (checkedSlide.Shapes[2].TextFrame.HasText == office.MsoTriState.msoTrue)
                                    {
                                        if (String.Compare(checkedSlide.Shapes[2].TextFrame.TextRange.Text.Trim(), ((object[])answers[StateHolder.AccessVersion])[1].ToString(), true) == 0)
                                        {
                                            matches++;
                                        }
                                    }
                                }
                            }

                            // Tasks[1] depends only on slide 1: both of its texts must match and
                            // it must use the title slide layout.
                            if (matches == 2)
                            {
                                if (checkedSlide.Layout == PpSlideLayout.ppLayoutTitle)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                }
                            }

                            // Slide 2 adds its own two matches to the running count. A slide-2
                            // match cannot make up for a slide-1 miss, because Tasks[0] needs the
                            // full 4.
                            if (presentation.Slides[2].Shapes.Count == 2)
                            {
                                checkedSlide = presentation.Slides[2];
                                if (checkedSlide.Shapes[1].HasTextFrame == office.MsoTriState.msoTrue)
                                {
                                    if (checkedSlide.Shapes[1].TextFrame.HasText == office.MsoTriState.msoTrue)
                                    {
                                        if (String.Compare(checkedSlide.Shapes[1].TextFrame.TextRange.Text.Trim(), ((object[])answers[StateHolder.AccessVersion])[2].ToString(), true) == 0)
                                        {
                                            matches++;
                                        }
                                    }
                                }

                                if (checkedSlide.Shapes[2].HasTextFrame == office.MsoTriState.msoTrue)
                                {
                                    if (checkedSlide.Shapes[2].TextFrame.HasText == office.MsoTriState.msoTrue)
                                    {
                                        // Three decoded substrings are removed from the body text
                                        // before the case-insensitive comparison with answer 3, so
                                        // the body matches even when those pieces are present.
                                        if (String.Compare(checkedSlide.Shapes[2].TextFrame.TextRange.Text.Trim().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(204112), "").Replace(StringTable.Decode(204115), ""), ((object[])answers[StateHolder.AccessVersion])[3].ToString(), true) == 0)
                                        {
                                            matches++;
                                        }
                                    }
                                }
                            }

                            // Reaching 4 needs both slides to have exactly two shapes and all four
                            // texts to match.
                            if (matches == 4)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                            }
                        }

                        // Holds the right edge (Left + Width) of the most recent SmartArt shape
                        // met in shape order. A picture met before any SmartArt is compared with 0
                        // or with an earlier slide's value. For example, SmartArt at Left 50 with
                        // Width 400 gives 450, so a picture at Left 500 passes.
                        float smartArtRight = 0;

                        foreach (Slide slide in presentation.Slides)
                        {
                            // The first shape's trimmed text picks the branch. Answer 4 selects
                            // the grouping and fill check, and answer 5 selects the comment,
                            // SmartArt and picture checks. Both comparisons are case-sensitive.
                            if (slide.Shapes.Count >= 2)
                            {
                                if (slide.Shapes[1].HasTextFrame == office.MsoTriState.msoTrue)
                                {
                                    if (slide.Shapes[1].TextFrame.HasText == office.MsoTriState.msoTrue)
                                    {
                                        if (slide.Shapes[1].TextFrame.TextRange.Text.Trim().Equals(((object[])answers[StateHolder.AccessVersion])[4].ToString()))
                                        {
                                            bool grouped = false;
                                            Shape markedShape = null;
                                            // Any grouped shape on the slide stops the scan and
                                            // fails Tasks[2]. Reading GroupItems on a shape that
                                            // is not a group throws, and the empty catch lets the
                                            // scan go on to the name test.
                                            foreach (Shape shape in slide.Shapes)
                                            {
                                                try
                                                {
                                                    if (shape.GroupItems.Count > 0)
                                                    {
                                                        grouped = true;
                                                        break;
                                                    }
                                                }
                                                catch { }
                                                // If several shapes carry either decoded name, the
                                                // last one in z-order is the one whose fill is
                                                // checked.
                                                if (shape.Name.Equals(StringTable.Decode(730393)) || shape.Name.Equals(StringTable.Decode(730416)))
                                                {
                                                    markedShape = shape;
                                                }
                                            }
                                            if (!grouped && markedShape != null)
                                            {
                                                // RGB packs the colour as red + green × 256 + blue ×
                                                // 65536, so 255 means red 255 with green and blue at
                                                // 0. Any other shade fails.
                                                if (markedShape.Fill.ForeColor.RGB == 255)
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                                }
                                            }
                                        }
                                        else if (slide.Shapes[1].TextFrame.TextRange.Text.Trim().Equals(((object[])answers[StateHolder.AccessVersion])[5].ToString()))
                                        {
                                            // There must be exactly one comment, and its text must
                                            // equal answer 10 ignoring case.
                                            if (slide.Comments.Count == 1)
                                            {
                                                if (String.Compare(slide.Comments[1].Text, ((object[])answers[StateHolder.AccessVersion])[10].ToString(), true) == 0)
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
                                                }
                                            }
                                            foreach (Shape shape in slide.Shapes)
                                            {
                                                // For a SmartArt shape, the layout name and the
                                                // quick style name are compared exactly with answers
                                                // 6 and 7 for Tasks[4]. Its right edge is recorded
                                                // before those checks, whatever their outcome.
                                                if (shape.HasSmartArt == office.MsoTriState.msoTrue)
                                                {
                                                    smartArtRight = shape.Left + shape.Width;
                                                    if (shape.SmartArt.Layout.Name == ((object[])answers[StateHolder.AccessVersion])[6].ToString())
                                                    {
                                                        if (shape.SmartArt.QuickStyle.Name == ((object[])answers[StateHolder.AccessVersion])[7].ToString())
                                                        {
                                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                                        }
                                                    }
                                                    try
                                                    {
                                                        // Searches the top-level nodes and their direct
                                                        // children for text equal to answer 9, ignoring
                                                        // case. The break inside the inner loop ends only
                                                        // that loop, so the outer loop goes on. Any
                                                        // exception from the node model ends the search
                                                        // silently.
                                                        for (int i = 1; i <= shape.SmartArt.Nodes.Count; i++)
                                                        {
                                                            if (shape.SmartArt.Nodes[i].TextFrame2.HasText == office.MsoTriState.msoTrue)
                                                            {
                                                                if (string.Compare(shape.SmartArt.Nodes[i].TextFrame2.TextRange.Text, ((object[])answers[StateHolder.AccessVersion])[9].ToString(), true) == 0)
                                                                {
                                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                                                    break;
                                                                }
                                                            }

                                                            if (shape.SmartArt.Nodes[i].Nodes.Count > 0)
                                                            {
                                                                for (int j = 1; j <= shape.SmartArt.Nodes[i].Nodes.Count; j++)
                                                                {
                                                                    if (shape.SmartArt.Nodes[i].Nodes[j].TextFrame2.HasText == office.MsoTriState.msoTrue)
                                                                    {
                                                                        if (string.Compare(shape.SmartArt.Nodes[i].Nodes[j].TextFrame2.TextRange.Text, ((object[])answers[StateHolder.AccessVersion])[9].ToString(), true) == 0)
                                                                        {
                                                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch { }

                                                    // A SmartArt shape skips the picture test below, so
                                                    // it cannot also count as the picture.
                                                    continue;
                                                }
                                                // The picture is found by a name fragment, must
                                                // measure within 5 pt of 192 by 257, exclusive, and
                                                // must sit wholly to the right of the recorded
                                                // SmartArt edge. For example, a width of 195 passes,
                                                // while 197 is exactly 5 away and fails.
                                                if (shape.Name.Contains(((object[])answers[StateHolder.AccessVersion])[8].ToString()))
                                                {
                                                    if (Math.Abs(shape.Width - 192) < 5)
                                                    {
                                                        if (Math.Abs(shape.Height - 257) < 5)
                                                        {
                                                            if (shape.Left > smartArtRight)
                                                            {
                                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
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


                    // Here the recount is outside the null check, so it runs even when no
                    // presentation was found and reflects whatever task flags already exist.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                        }
                    }
                    break;
                case 3:
                    answers = new Dictionary<string, object[]>();
                    answers.Add(StringTable.Decode(1986), new object[] { "" });
                    // Positions in the chosen array: 0 is a name fragment for the master shape, 1
                    // and 2 are the titles of the second-to-last and last slides, 3 is a picture
                    // name fragment, and 4 is an animation display name. Positions 0, 3 and 4 are
                    // the same in both versions.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(492901), StringTable.Decode(282371), StringTable.Decode(730437), StringTable.Decode(730460), StringTable.Decode(730483) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(492901), StringTable.Decode(730492), StringTable.Decode(730509), StringTable.Decode(730460), StringTable.Decode(730483) });

                    if (presentation != null)
                    {
                        // Walks the master's shapes from last to first and stops at the first
                        // qualifying one. The shape's name must contain answer 0, and it must
                        // measure within 2 pt of 88.3 by 100.3.
                        for (int i = presentation.SlideMaster.Shapes.Count; i >= 1; i--)
                        {
                            if (presentation.SlideMaster.Shapes[i].Name.Contains(((object[])answers[StateHolder.AccessVersion])[0].ToString()))
                            {
                                if (Math.Abs(presentation.SlideMaster.Shapes[i].Width - 88.3) < 2)
                                {
                                    if (Math.Abs(presentation.SlideMaster.Shapes[i].Height - 100.3) < 2)
                                    {
                                        float top = presentation.SlideMaster.Shapes[i].Top;
                                        float right = presentation.SlideMaster.Shapes[i].Left + presentation.SlideMaster.Shapes[i].Width;
                                        // The shape must sit near the top edge (Top between −10
                                        // and 10) with its right edge within 20 pt of the master's
                                        // width. For example, with a master width of 960, Left 870
                                        // and Width 88 give 958, which passes.
                                        if (top > -10 && top < 10)
                                        {
                                            if (Math.Abs(right - presentation.SlideMaster.Width) < 20)
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (presentation.Slides.Count >= 2)
                        {
                            // Because Slides.Count is at least 2, slideIndex − 1 below is still a
                            // valid 1-based index. The last slide needs two shapes titled with
                            // answer 2, and the one before it needs four shapes titled with answer
                            // 1.
                            int slideIndex = presentation.Slides.Count;

                            int matches = 0;
                            if (presentation.Slides[slideIndex].Shapes.Count == 2)
                            {
                                if (presentation.Slides[slideIndex].Shapes[1].HasTextFrame == office.MsoTriState.msoTrue)
                                {
                                    if (presentation.Slides[slideIndex].Shapes[1].TextFrame.HasText == office.MsoTriState.msoTrue)
                                    {
                                        if (presentation.Slides[slideIndex].Shapes[1].TextFrame.TextRange.Text.Trim().Equals(
                                            ((object[])answers[StateHolder.AccessVersion])[2].ToString()))
                                        {
                                            matches++;
                                        }
                                    }
                                }
                            }
                            slideIndex -= 1;
                            if (presentation.Slides[slideIndex].Shapes.Count == 4)
                            {
                                if (presentation.Slides[slideIndex].Shapes[1].HasTextFrame == office.MsoTriState.msoTrue)
                                {
                                    if (presentation.Slides[slideIndex].Shapes[1].TextFrame.HasText == office.MsoTriState.msoTrue)
                                    {
                                        if (presentation.Slides[slideIndex].Shapes[1].TextFrame.TextRange.Text.Trim().Equals(
                                            ((object[])answers[StateHolder.AccessVersion])[1].ToString()))
                                        {
                                            matches++;
                                        }
                                    }
                                }
                            }

                            if (matches == 2)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                            }

                            // Closes the first other open presentation whose full name contains a
                            // decoded string. This test is case-sensitive, unlike the lowercased
                            // match used to find the graded file. Grading goes on afterwards with
                            // the graded presentation.
                            if (presentations != null)
                            {
                                if (presentations.Count > 0)
                                {
                                    foreach (Presentation other in presentations)
                                    {
                                        if (other.FullName.Contains(StringTable.Decode(730562)))
                                        {
                                            other.Close();
                                            break;
                                        }
                                    }
                                }
                            }
                            if (presentation.Slides.Count >= 2)
                            {
                                if (presentation.Slides[2].Shapes.Count >= 2)
                                {
                                    try
                                    {
                                        // Tasks[2] passes when slide 2's second shape lays its
                                        // text out in two columns. A shape without a usable text
                                        // frame throws, and that is caught.
                                        if (presentation.Slides[2].Shapes[2].TextFrame2.Column.Number == 2)
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                        }
                                    }
                                    catch { }
                                }
                            }
                            if (presentation.Slides.Count >= 3)
                            {
                                if (presentation.Slides[3].Shapes.Count >= 3)
                                {
                                    // Each shape gets its own try, so a shape whose PictureFormat
                                    // cannot be read is skipped instead of ending the scan. The
                                    // match needs a name containing answer 3, automatic colour,
                                    // and a size within 5 pt of 384 by 256.
                                    foreach (Shape shape in presentation.Slides[3].Shapes)
                                    {
                                        try
                                        {
                                            if (shape.Name.Contains(((object[])answers[StateHolder.AccessVersion])[3].ToString()))
                                            {
                                                if (shape.PictureFormat.ColorType == office.MsoPictureColorType.msoPictureAutomatic)
                                                {
                                                    if (Math.Abs(shape.Width - 384) < 5)
                                                    {
                                                        if (Math.Abs(shape.Height - 256) < 5)
                                                        {
                                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                            }
                            // Any chart on the last slide of type xl3DColumn passes Tasks[4].
                            // Other charts on that slide are ignored.
                            foreach (Shape shape in presentation.Slides[presentation.Slides.Count].Shapes)
                            {
                                if (shape.HasChart == office.MsoTriState.msoTrue)
                                {
                                    if (shape.Chart.ChartType == office.XlChartType.xl3DColumn)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                        break;
                                    }
                                }
                            }
                            // Slide 1's main animation sequence must hold exactly one effect. Its
                            // trimmed display name must equal answer 4, and its type must be the
                            // cast value.
                            if (presentation.Slides[1].TimeLine.MainSequence.Count == 1)
                            {
                                if (presentation.Slides[1].TimeLine.MainSequence[1].DisplayName.Trim().Equals(((object[])answers[StateHolder.AccessVersion])[4].ToString()))
                                {
                                    if (presentation.Slides[1].TimeLine.MainSequence[1].EffectType == (MsoAnimEffect)131)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                    }
                                }
                            }
                        }
                    }

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                        }
                    }
                    break;
                case 4:
                    answers = new Dictionary<string, object[]>();
                    answers.Add(StringTable.Decode(1986), new object[] { "" });
                    // Only position 0 is read in this case. It is a text fragment that identifies
                    // the bulleted shape on slide 3.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(730585), "", "" });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(730585), "", "" });

                    // Set from the slide master's background fill. It gates the file-level image
                    // check, which is the only way Tasks[3] can pass in this case.
                    bool hasPictureBackground = false;
                    if (presentation != null)
                    {
                        if (presentation.Slides.Count >= 3)
                        {
                            foreach (Shape shape in presentation.Slides[3].Shapes)
                            {
                                if (shape.HasTextFrame == office.MsoTriState.msoTrue)
                                {
                                    if (shape.TextFrame.HasText == office.MsoTriState.msoTrue)
                                    {
                                        if (shape.TextFrame.TextRange.Text.Contains(((object[])answers[StateHolder.AccessVersion])[0].ToString()))
                                        {
                                            try
                                            {
                                                // Paragraphs(1, -1) covers every paragraph from the
                                                // first, so the whole text range must report picture
                                                // bullets. Any exception from the bullet model
                                                // leaves Tasks[0] as it is.
                                                if (shape.TextFrame.TextRange.Paragraphs(1, -1).ParagraphFormat.Bullet.Type == PpBulletType.ppBulletPicture)
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                                }
                                            }
                                            catch { }
                                        }
                                    }
                                }
                            }
                        }

                        foreach (Shape shape in presentation.Slides[presentation.Slides.Count].Shapes)
                        {
                            if (shape.HasTable == office.MsoTriState.msoTrue)
                            {
                                // The table on the last slide must be exactly 5 by 2 and have
                                // LastRow switched on. The loop stops at the first such table.
                                if (shape.Table.Rows.Count == 5)
                                {
                                    if (shape.Table.Columns.Count == 2 && shape.Table.LastRow == true)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                        break;
                                    }
                                }
                            }
                        }

                        // The notes master must have exactly four shapes, and none of their names
                        // may contain either decoded fragment.
                        if (presentation.NotesMaster.Shapes.Count == 4)
                        {
                            bool placeholderFound = false;
                            foreach (Shape shape in presentation.NotesMaster.Shapes)
                            {
                                if (shape.Name.Contains(StringTable.Decode(219985)) || shape.Name.Contains(StringTable.Decode(219972)))
                                {
                                    placeholderFound = true;
                                    break;
                                }
                            }

                            if (!placeholderFound)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                            }
                        }
                        if (presentation.SlideMaster.Background.Fill.Type == office.MsoFillType.msoFillPicture)
                        {
                            hasPictureBackground = true;
                        }
                        // Tasks[4] checks the notes page orientation, not the slide orientation.
                        if (presentation.PageSetup.NotesOrientation == office.MsoOrientation.msoOrientationHorizontal)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                        }

                        if (hasPictureBackground)
                        {
                            string extractFolder = "";
                            // The extraction folder is emptied by a recursive delete, whose
                            // failure (for example when the folder does not exist) is ignored, and
                            // then recreated. Saving before unzipping makes the archive on disk
                            // match the in-memory presentation.
                            extractFolder = StateHolder.OutputFolder + StringTable.Decode(258113);
                            try
                            {
                                Directory.Delete(extractFolder, true);
                            }
                            catch { }
                            Directory.CreateDirectory(extractFolder);
                            presentation.Save();
                            DOMDocument xmlDoc = null;
                            IXMLDOMNode xmlNode = null;
                            Int32 nodeIndex = 0;
                            Int32 attrIndex = 0;
                            ZipArchive zip = new ZipArchive();
                            // UnZipFile extracts the saved .pptx package into the folder.
                            // ImportDirectory must then succeed before any part is loaded, so a
                            // failure at either step leaves Tasks[3] unchanged.
                            bool unzipped = zip.UnZipFile(presentation.FullName, extractFolder, true);
                            if (unzipped)
                            {
                                bool imported = DynamicCallSites.ImportDirectory(extractFolder);
                                if (imported)
                                {

                                    xmlDoc = DynamicCallSites.LoadXmlDocument(extractFolder + StringTable.Decode(730600));
                                    if (xmlDoc != null)
                                    {


                                        // The selected node's children are relationship-style
                                        // elements. For each child, the first loop captures one
                                        // attribute as the id and the second captures another as
                                        // the target's bare file name.
                                        xmlNode = xmlDoc.selectSingleNode(StringTable.Decode(118519));
                                        if (xmlNode != null)
                                        {

                                            string relId = "";
                                            string imageFile = "";
                                            for (nodeIndex = 0; nodeIndex <= xmlNode.childNodes.length - 1; nodeIndex++)
                                            {
                                                string id = "";
                                                string target = "";
                                                for (attrIndex = 0; attrIndex <= xmlNode.childNodes.get_item(nodeIndex).attributes.length - 1; attrIndex++)
                                                {
                                                    if (string.Compare(xmlNode.childNodes.get_item(nodeIndex).attributes.get_item(attrIndex).nodeName, StringTable.Decode(26957), true) == 0)
                                                    {
                                                        id = xmlNode.childNodes.get_item(nodeIndex).attributes.get_item(attrIndex).nodeValue.ToString();
                                                    }
                                                }
                                                for (attrIndex = 0; attrIndex <= xmlNode.childNodes.get_item(nodeIndex).attributes.length - 1; attrIndex++)
                                                {
                                                    if (string.Compare(xmlNode.childNodes.get_item(nodeIndex).attributes.get_item(attrIndex).nodeName, StringTable.Decode(321415), true) == 0)
                                                    {
                                                        target = Path.GetFileName(xmlNode.childNodes.get_item(nodeIndex).attributes.get_item(attrIndex).nodeValue.ToString());
                                                    }
                                                }
                                                // This runs after the id and target loops because it
                                                // copies their values. When the third attribute's
                                                // last six characters, as returned by
                                                // MaintenanceRunner.Right, equal the decoded value
                                                // ignoring case, that child's id and file name are
                                                // kept.
                                                for (attrIndex = 0; attrIndex <= xmlNode.childNodes.get_item(nodeIndex).attributes.length - 1; attrIndex++)
                                                {
                                                    if (string.Compare(xmlNode.childNodes.get_item(nodeIndex).attributes.get_item(attrIndex).nodeName.ToString(), StringTable.Decode(321478), true) == 0)
                                                    {
                                                        if (string.Compare(MaintenanceRunner.Right(xmlNode.childNodes.get_item(nodeIndex).attributes.get_item(attrIndex).nodeValue.ToString(), 6), StringTable.Decode(360381), true) == 0)
                                                        {
                                                            relId = id;
                                                            imageFile = target;
                                                            break;
                                                        }
                                                    }
                                                }
                                                // Stops at the first child that supplied both an id
                                                // and a file name. Later children cannot overwrite
                                                // it.
                                                if (relId != "")
                                                {
                                                    if (imageFile != "")
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            if (relId != "")
                                            {
                                                if (imageFile != "")
                                                {
                                                    xmlDoc = null;
                                                    xmlNode = null;
                                                    xmlDoc = DynamicCallSites.LoadXmlDocument(extractFolder + StringTable.Decode(730689));
                                                    if (xmlDoc != null)
                                                    {
                                                        xmlNode = xmlDoc.selectSingleNode(StringTable.Decode(730756));
                                                        if (xmlNode != null)
                                                        {
                                                            for (nodeIndex = 0; nodeIndex <= xmlNode.attributes.length - 1; nodeIndex++)
                                                            {
                                                                if (string.Compare(xmlNode.attributes.get_item(nodeIndex).nodeName, StringTable.Decode(360587), true) == 0)
                                                                {
                                                                    if (string.Compare(xmlNode.attributes.get_item(nodeIndex).nodeValue.ToString(), relId, true) == 0)
                                                                    {
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // The image path is the extraction folder plus a
                                            // decoded subfolder plus the file name found above.
                                            // WPF reports Width and Height in 1/96-inch units and
                                            // not in pixels, so a 960 × 640 pixel image matches
                                            // only at 96 DPI. At 72 DPI it reports 1280 × 853.3.
                                            if (System.IO.File.Exists(extractFolder + StringTable.Decode(730853) + imageFile))
                                            {
                                                BitmapSource image = new BitmapImage(new Uri(extractFolder + StringTable.Decode(730853) + imageFile));
                                                if (image.Width == 960 && image.Height == 640)
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                                }
                                                image = null;

                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                        }
                    }
                    break;
                case 5:
                    answers = new Dictionary<string, object[]>();
                    answers.Add(StringTable.Decode(1986), new object[] { "" });
                    answers.Add(StringTable.Decode(36425), new object[] { "" });
                    answers.Add(StringTable.Decode(17179), new object[] { });

                    bool smartArtAnimated = false;
                    if (presentation != null)
                    {
                        // Starts with the last slide. A movie shape there, matched by its
                        // lowercased name, must advance on click with a cut entry, stay visible
                        // when not playing, loop, and be trimmed to StartPoint 3000 and EndPoint
                        // 5000, which MediaFormat gives in milliseconds.
                        Slide targetSlide = presentation.Slides[presentation.Slides.Count];

                        foreach (Shape shape in targetSlide.Shapes)
                        {
                            if (shape.Type == office.MsoShapeType.msoMedia)
                            {
                                if (shape.MediaType == PpMediaType.ppMediaTypeMovie)
                                {
                                    if (shape.Name.ToLower() == StringTable.Decode(115618))
                                    {
                                        if (shape.AnimationSettings.AdvanceMode == PpAdvanceMode.ppAdvanceOnClick)
                                        {
                                            if (shape.AnimationSettings.EntryEffect == PpEntryEffect.ppEffectCut)
                                            {
                                                if (shape.AnimationSettings.PlaySettings.HideWhileNotPlaying == office.MsoTriState.msoFalse)
                                                {
                                                    if (shape.AnimationSettings.PlaySettings.LoopUntilStopped == office.MsoTriState.msoTrue)
                                                    {
                                                        if (shape.MediaFormat.StartPoint == 3000)
                                                        {
                                                            if (shape.MediaFormat.EndPoint == 5000)
                                                            {

                                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                                                break;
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

                        // Slide 1 must hold exactly four shapes. The shape with the exact decoded
                        // name must use vertical blinds and advance on a timer.
                        targetSlide = presentation.Slides[1];
                        if (targetSlide.Shapes.Count == 4)
                        {
                            foreach (Shape shape in targetSlide.Shapes)
                            {
                                if (shape.Name == StringTable.Decode(730874))
                                {
                                    if (shape.AnimationSettings.EntryEffect == PpEntryEffect.ppEffectBlindsVertical && shape.AnimationSettings.AdvanceMode == PpAdvanceMode.ppAdvanceOnTime)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                        break;
                                    }
                                }
                            }
                        }

                        // Slide 2 with exactly four shapes must hold a SmartArt whose entry effect
                        // equals the cast value and advances on click. This only sets the flag
                        // that allows the XML check for Tasks[2].
                        if (presentation.Slides.Count >= 2)
                        {
                            targetSlide = presentation.Slides[2];
                            if (targetSlide.Shapes.Count == 4)
                            {
                                foreach (Shape shape in targetSlide.Shapes)
                                {
                                    if (shape.HasSmartArt == office.MsoTriState.msoTrue)
                                    {
                                        if (shape.AnimationSettings.EntryEffect == (PpEntryEffect)3332)
                                        {
                                            if (shape.AnimationSettings.AdvanceMode == PpAdvanceMode.ppAdvanceOnClick)
                                            {
                                                smartArtAnimated = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The show must loop until stopped and be advanced manually for Tasks[3]
                        // to pass.
                        if (presentation.SlideShowSettings.LoopUntilStopped == office.MsoTriState.msoTrue)
                        {
                            if (presentation.SlideShowSettings.AdvanceMode == PpSlideShowAdvanceMode.ppSlideShowManualAdvance)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                            }
                        }
                        if (presentation.Slides.Count >= 6)
                        {
                            targetSlide = presentation.Slides[6];
                            try
                            {
                                // The two shapes are looked up by name. The first must have a
                                // lower ZOrderPosition, so it is drawn behind the second. If
                                // either name is missing, the indexer throws, the exception is
                                // caught, and Tasks[4] is left unchanged.
                                if (targetSlide.Shapes[StringTable.Decode(730897)].ZOrderPosition < targetSlide.Shapes[StringTable.Decode(730908)].ZOrderPosition)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                }
                            }
                            catch { }
                        }
                        if (smartArtAnimated)
                        {
                            // The whole extraction and XML walk sits inside one try, so any
                            // failure only leaves Tasks[2] unchanged. The folder is reset and the
                            // file saved first, as in project 4.
                            try
                            {
                                string extractFolder = "";
                                extractFolder = StateHolder.OutputFolder + StringTable.Decode(258113);

                                try
                                {
                                    Directory.Delete(extractFolder, true);
                                }
                                catch { }

                                Directory.CreateDirectory(extractFolder);

                                presentation.Save();

                                DOMDocument xmlDoc = null;
                                IXMLDOMNode xmlNode = null;

                                ZipArchive zip = new ZipArchive();
                                bool unzipped = zip.UnZipFile(presentation.FullName, extractFolder, true);
                                if (unzipped)
                                {
                                    bool imported = DynamicCallSites.ImportDirectory(extractFolder);
                                    if (imported)
                                    {
                                        xmlDoc = DynamicCallSites.LoadXmlDocument(extractFolder + StringTable.Decode(730913));
                                        if (xmlDoc != null)
                                        {
                                            xmlNode = xmlDoc.selectSingleNode(StringTable.Decode(730956));
                                            if (xmlNode != null)
                                            {
                                                xmlNode = xmlNode.selectSingleNode(StringTable.Decode(731063));
                                                if (xmlNode != null)
                                                {
                                                    IXMLDOMNodeList timingNodes = null;
                                                    // The node list has to be taken before the next
                                                    // line, because that line replaces xmlNode with a
                                                    // node selected relative to the same parent.
                                                    timingNodes = xmlNode.selectNodes(StringTable.Decode(731174));
                                                    xmlNode = xmlNode.selectSingleNode(StringTable.Decode(731263));
                                                    if (xmlNode != null && timingNodes != null)
                                                    {
                                                        // Needs more than one timing node and a value from
                                                        // GetNodeValue, read by two decoded names, equal to
                                                        // the decoded expected string. This is a plain
                                                        // string comparison, so case matters.
                                                        if (timingNodes.length > 1)
                                                        {
                                                            if (DynamicCallSites.GetNodeValue(xmlNode, StringTable.Decode(731368), StringTable.Decode(731379)) ==
                                                                StringTable.Decode(118619))
                                                            {
                                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }
                        }
                    }

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                        }
                    }
                    break;
                case 6:
                    answers = new Dictionary<string, object[]>();
                    answers.Add(StringTable.Decode(1986), new object[] { "" });
                    // Positions in the chosen array: 0 is the section name, 1 is slide 4's comment
                    // text, and 2 is the expected value of a document property.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(731386), StringTable.Decode(731417), StringTable.Decode(731440) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(440438), StringTable.Decode(731509), StringTable.Decode(731548) });

                    if (presentation != null)
                    {
                        if (presentation.Slides.Count >= 2)
                        {
                            // Tasks[0] passes when slide 2 is hidden in the slide show.
                            if (presentation.Slides[2].SlideShowTransition.Hidden == office.MsoTriState.msoTrue)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                            }
                        }

                        // There must be exactly one section, and its name must equal answer 0
                        // case-sensitively.
                        if (presentation.SectionProperties.Count == 1)
                        {
                            if (presentation.SectionProperties.Name(1).Equals(((object[])answers[StateHolder.AccessVersion])[0].ToString()))
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                            }
                        }

                        if (presentation.Slides.Count >= 4)
                        {
                            if (presentation.Slides[4].Comments.Count > 0)
                            {
                                // Only the first comment on slide 4 is compared. It is trimmed and
                                // compared ignoring case.
                                if (string.Compare(presentation.Slides[4].Comments[1].Text.Trim(), ((object[])answers[StateHolder.AccessVersion])[1].ToString(), true) == 0)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                        }
                        if (presentation.Slides.Count >= 3)
                        {
                            if (presentation.Slides[3].Shapes.Count > 0)
                            {
                                // The loop stops at the first shape with the decoded name whether
                                // or not it is grayscale, so a later shape with the same name is
                                // never checked.
                                foreach (Shape shape in presentation.Slides[3].Shapes)
                                {
                                    if (shape.Name == StringTable.Decode(731621))
                                    {
                                        if (shape.PictureFormat.ColorType == office.MsoPictureColorType.msoPictureGrayscale)
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                        }
                                        break;
                                    }
                                }
                            }
                        }

                        // Reads a document property by a decoded name. A null result leaves
                        // Tasks[4] unchanged, and any other value is compared as text ignoring
                        // case.
                        object property = DynamicCallSites.GetDocumentProperty(presentation, StringTable.Decode(27643));
                        if (property != null)
                        {
                            if (string.Compare(property.ToString(), ((object[])answers[StateHolder.AccessVersion])[2].ToString(), true) == 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                            }
                        }
                    }

                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                        }
                    }
                    break;
                case 7:
                    answers = new Dictionary<string, object[]>();
                    answers.Add(StringTable.Decode(1986), new object[] { "" });
                    // Positions in the chosen array: 0 and 1 are section names, 2 is the new title
                    // text, 3 is the old title text that must be gone, 4 is a SmartArt slide
                    // title, and 5 is a chart slide title.
                    answers.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(731640), StringTable.Decode(178340), StringTable.Decode(731657), StringTable.Decode(328237), StringTable.Decode(731752), StringTable.Decode(731807) });
                    answers.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(731640), StringTable.Decode(178340), StringTable.Decode(731864), StringTable.Decode(421622), StringTable.Decode(731945), StringTable.Decode(732000) });


                    if (presentation != null)
                    {
                        if (presentation.SectionProperties.Count > 0)
                        {
                            // The loop breaks only on success, so a later section with the same
                            // name still gets its predecessor checked.
                            for (int i = 1; i <= presentation.SectionProperties.Count; i++)
                            {
                                if (presentation.SectionProperties.Name(i).Equals(((object[])answers[StateHolder.AccessVersion])[0].ToString()))
                                {
                                    // The expected section must come straight after the other
                                    // named section, and i - 1 >= 1 requires that there is an
                                    // earlier section.
                                    if (i - 1 >= 1 && presentation.SectionProperties.Name(i - 1).Equals(((object[])answers[StateHolder.AccessVersion])[1].ToString()))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                        break;
                                    }
                                }
                            }
                        }
                        // The deck must have exactly 14 slides, and slide 2 exactly four shapes.
                        // The first shape whose text equals answer 2 exactly starts a scan of all
                        // slides for text equal to answer 3. One such shape anywhere fails
                        // Tasks[1].
                        if (presentation.Slides.Count == 14)
                        {
                            if (presentation.Slides[2].Shapes.Count == 4)
                            {
                                foreach (Shape shape in presentation.Slides[2].Shapes)
                                {
                                    if (shape.HasTextFrame == office.MsoTriState.msoTrue)
                                    {
                                        if (shape.TextFrame.HasText == office.MsoTriState.msoTrue)
                                        {
                                            if (shape.TextFrame.TextRange.Text.Equals(((object[])answers[StateHolder.AccessVersion])[2].ToString()))
                                            {
                                                bool oldTextGone = true;
                                                for (int s = 1; s <= presentation.Slides.Count; s++)
                                                {
                                                    foreach (Shape other in presentation.Slides[s].Shapes)
                                                    {
                                                        if (other.HasTextFrame == office.MsoTriState.msoTrue)
                                                        {
                                                            if (other.TextFrame.HasText == office.MsoTriState.msoTrue)
                                                            {
                                                                if (other.TextFrame.TextRange.Text.Equals(((object[])answers[StateHolder.AccessVersion])[3].ToString()))
                                                                {
                                                                    oldTextGone = false;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                if (oldTextGone)
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                                }
                                                // The loop ends after the first shape whose text
                                                // equals answer 2, whether or not the old text was
                                                // found.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The six flags build up across all slides, and each is set at most once.
                        // So a matching title on one slide and a large freeform on another
                        // together pass Tasks[2].
                        Boolean titleFound = false;
                        Boolean freeformFound = false;
                        Boolean smartArtTitleFound = false;
                        Boolean smartArtReversed = false;
                        Boolean chartTitleFound = false;
                        Boolean legendRemoved = false;
                        for (int i = 1; i <= presentation.Slides.Count; i++)
                        {
                            foreach (Shape shape in presentation.Slides[i].Shapes)
                            {
                                // A shape that sets a text flag hits continue and skips the
                                // remaining checks. The order therefore decides which flag a shape
                                // serves: a shape matching answer 2 cannot also count as the chart
                                // title.
                                if (titleFound == false)
                                {
                                    if (shape.HasTextFrame == office.MsoTriState.msoTrue)
                                    {
                                        if (shape.TextFrame.HasText == office.MsoTriState.msoTrue)
                                        {
                                            if (shape.TextFrame.TextRange.Text.Equals(((object[])answers[StateHolder.AccessVersion])[2].ToString()))
                                            {
                                                titleFound = true;
                                                continue;
                                            }
                                        }
                                    }
                                }


                                if (freeformFound == false)
                                {
                                    if (shape.Type == office.MsoShapeType.msoFreeform)
                                    {
                                        // More than 80 nodes is required, so a freeform with
                                        // exactly 80 nodes fails and one with 81 passes.
                                        if (shape.Nodes.Count > 80)
                                        {
                                            freeformFound = true;
                                            continue;
                                        }
                                    }
                                }

                                if (smartArtTitleFound == false)
                                {
                                    if (shape.HasTextFrame == office.MsoTriState.msoTrue)
                                    {
                                        if (shape.TextFrame.HasText == office.MsoTriState.msoTrue)
                                        {
                                            if (shape.TextFrame.TextRange.Text.Trim().Equals(((object[])answers[StateHolder.AccessVersion])[4].ToString()))
                                            {
                                                smartArtTitleFound = true;
                                                continue;
                                            }
                                        }
                                    }
                                }
                                
                                // This check has no continue, so a reversed SmartArt shape also
                                // goes on to the chart title and legend checks.
                                if (smartArtReversed == false)
                                {
                                    if (shape.HasSmartArt == office.MsoTriState.msoTrue)
                                    {
                                        if (shape.SmartArt.Reverse == office.MsoTriState.msoTrue)
                                        {
                                            smartArtReversed = true;
                                        }
                                    }
                                }

                                if (chartTitleFound == false)
                                {
                                    if (shape.HasTextFrame == office.MsoTriState.msoTrue && shape.TextFrame.HasText == office.MsoTriState.msoTrue)
                                    {
                                        if (shape.TextFrame.TextRange.Text.Trim().Equals(((object[])answers[StateHolder.AccessVersion])[5].ToString()))
                                        {
                                            chartTitleFound = true;
                                            continue;
                                        }
                                    }
                                }

                                if (legendRemoved == false)
                                {
                                    // The legend check looks only at slides with more than two
                                    // shapes. Any chart there without a legend sets the flag.
                                    if (presentation.Slides[i].Shapes.Count > 2)
                                    {
                                        if (shape.HasChart == office.MsoTriState.msoTrue)
                                        {
                                            if (shape.Chart.HasLegend == false)
                                            {
                                                legendRemoved = true;
                                            }
                                        }
                                    }
                                }
                                // Once all six flags are set, the remaining shapes on this slide
                                // are skipped.
                                if (titleFound && freeformFound && smartArtTitleFound && smartArtReversed && chartTitleFound && legendRemoved)
                                {
                                    break;
                                }
                            }

                            // Task grades are re-evaluated after each slide. Because they are only
                            // raised to 1, this gives the same result as checking once after the
                            // last slide.
                            if (titleFound && freeformFound)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                            }
                            
                            if (smartArtTitleFound && smartArtReversed)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                            }
                            
                            if (chartTitleFound && legendRemoved)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                            }
                            
                            // Stops scanning slides once all six flags are set. Otherwise every
                            // slide is examined.
                            if (titleFound && freeformFound && smartArtTitleFound && smartArtReversed && chartTitleFound && legendRemoved)
                            {
                                break;
                            }

                        }
                    }
                    // This recount is outside the null check, as in projects 2 to 6, so it also
                    // runs when no presentation was found.
                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                    foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                    {
                        if (task.Grade > 0)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                        }
                    }
                    break;
            }
            // The grades are written to DynamicBinder, and the constant return carries no result.
            return 0;
        }




    }
}
