/*
 * Grades one practical project of a PowerPoint exam and writes per-task marks into
 * DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1]. It calls
 * ConnectPowerPoint to fill the shared presentations and powerPointApp fields. It then picks the
 * first open presentation whose lowercased full path contains a decoded prefix plus the project
 * number, and saves it with alerts off. A switch on projectNumber builds a table of expected
 * values keyed by StateHolder.AccessVersion and runs that project's checks through COM interop;
 * some checks unzip the saved file into a folder under StateHolder.OutputFolder and search its
 * XML. Each case ends by setting the project grade to the number of tasks marked above zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace Validation
{
    internal partial class ExcelGrader
    {
        /// <summary>
        /// The grades written into DynamicBinder state are the real output, not the return value. A
        /// projectNumber outside 1 to 7 matches no case and grades nothing. Most checks sit in
        /// their own try block, so one failing check leaves the others running. Some checks are
        /// unguarded, such as those in cases 2, 3 and 7, and an exception from them leaves this
        /// method.
        /// </summary>
        private int GradeExam16511(int examNumber, int projectNumber)
        {
            // Stays null when no open presentation matches. Every case tests for null before
            // grading, and the save step below then throws into its empty catch.
            Microsoft.Office.Interop.PowerPoint.Presentation presentation = null;
            // Both fields are passed by ref, so the loop below reads whatever values
            // ConnectPowerPoint leaves in them.
            ConnectPowerPoint(ref presentations, ref powerPointApp);
            // With a null or empty collection the search is skipped and presentation stays null.
            if (presentations != null)
            {
                if (presentations.Count > 0)
                {
                    foreach (Microsoft.Office.Interop.PowerPoint.Presentation item in presentations)
                    {
                        // Only the path is lowercased; the decoded prefix is compared exactly as
                        // it comes back. For project 3 the text searched for is the decoded prefix
                        // followed by "3".
                        if (item.FullName.ToLower().Contains(StringTable.Decode(729059) + projectNumber.ToString()))
                        {
                            presentation = item;
                            // Stops at the first match. If two open presentations contain the
                            // search text, the one that comes earlier in the collection is graded.
                            break;
                        }
                    }
                }
            }
            try
            {
                // With alerts set to none, Save cannot wait on a dialog while the loop below
                // polls.
                powerPointApp.DisplayAlerts = PpAlertLevel.ppAlertsNone;
                // Saving first makes the file on disk match the open document, and the package
                // checks in cases 3 and 4 later unzip that file. When no presentation matched,
                // this call throws and the empty catch skips the wait.
                presentation.Save();
                System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();
                // Polls the Saved flag every 100 ms for at most 4000 ms and calls
                // MemoryCleaner.Refresh on each pass. If the flag never turns true, the loop just
                // times out and grading goes on. For example, a save that reports done after 350
                // ms ends the loop after about four sleeps.
                while (presentation.Saved != Microsoft.Office.Core.MsoTriState.msoTrue && stopwatch.ElapsedMilliseconds < 4000)
                {
                    MemoryCleaner.Refresh();
                    System.Threading.Thread.Sleep(100);
                }
                stopwatch.Stop();
            }
            catch
            {
            }
            try
            {
                // This sits in its own try so it runs even when the save block failed. It sets
                // ppAlertsAll whatever the alert level was before.
                powerPointApp.DisplayAlerts = PpAlertLevel.ppAlertsAll;
            }
            catch
            {
            }
            // Each key is a decoded version name matched against StateHolder.AccessVersion, and
            // each array is read by position within one case. A version missing from the table
            // makes lookups throw KeyNotFoundException; inside a try that leaves the task
            // ungraded, and outside one it leaves the method.
            Dictionary<string, object[]> dictionary = null;
            // Cases 1 to 7 each grade one project, and the task indexes inside a case are
            // zero-based.
            switch (projectNumber)
            {
                case 1:
                    {
                        dictionary = new Dictionary<string, object[]>();
                        dictionary.Add(StringTable.Decode(1986), new object[] { "" });
                        dictionary.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(746251), StringTable.Decode(746270), StringTable.Decode(746317) });
                        dictionary.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(746251), StringTable.Decode(746356), StringTable.Decode(746407) });
                        if (presentation != null)
                        {
                            // Each task in this case is reset to 0 before its check, so a failed
                            // or throwing check leaves 0 rather than an earlier mark.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                // Slides is one-based, so Slides[2] is the second slide. Only the
                                // first text shape whose text contains entry 0 is judged. The
                                // break stops the search whether or not its bullets are picture
                                // bullets.
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape item in presentation.Slides[2].Shapes)
                                {
                                    if (item.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (item.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        {
                                            if (item.TextFrame.TextRange.Text.Contains(dictionary[StateHolder.AccessVersion][0].ToString()))
                                            {
                                                if (item.TextFrame.TextRange.Paragraphs(1, -1).ParagraphFormat.Bullet.Type == PpBulletType.ppBulletPicture)
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            // Task 1 starts at 0 and is raised only inside its own try.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                // The first table on slide 7 decides the task. It needs 6 rows, 3
                                // columns and the LastCol flag set; any mismatch breaks out with
                                // the grade still 0. For example, a 6 by 4 table fails at the
                                // column check, and no later table is tried.
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape item in presentation.Slides[7].Shapes)
                                {
                                    if (item.HasTable == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (item.Table.Rows.Count != 6)
                                        {
                                            break;
                                        }
                                        if (item.Table.Columns.Count != 3)
                                        {
                                            break;
                                        }
                                        if (item.Table.LastCol != true)
                                        {
                                            break;
                                        }
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                        break;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                // The notes master must hold exactly 2 shapes, and each shape's
                                // Name must appear in the version's array. A single name outside
                                // the array fails the task, and 1 or 3 shapes fail before any name
                                // is read.
                                if (presentation.NotesMaster.Shapes.Count == 2)
                                {
                                    bool unlistedName = false;
                                    foreach (Microsoft.Office.Interop.PowerPoint.Shape item in presentation.NotesMaster.Shapes)
                                    {
                                        // This Contains is the LINQ extension over object[], which
                                        // compares each element with the name using default
                                        // equality, so the match is exact and case-sensitive.
                                        if (!dictionary[StateHolder.AccessVersion].Contains(item.Name))
                                        {
                                            unlistedName = true;
                                            break;
                                        }
                                    }
                                    if (!unlistedName)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                // Passes only when the page setup reports vertical orientation for
                                // notes; any other value leaves 0.
                                if (presentation.PageSetup.NotesOrientation == MsoOrientation.msoOrientationVertical)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                // Judges the last shape on the slide master; Shapes is one-based,
                                // so index Count is the last one. Its Top must be under 10 points,
                                // its right edge within 5 points of the master's width, and its
                                // width within 5 of 142. Example: master width 960, Left 818,
                                // Width 142, Top 4 gives 960 - 142 - 818 = 0 and passes; Left 800
                                // gives 18 and fails. A master with no shapes throws and leaves 0.
                                if (presentation.SlideMaster.Shapes[presentation.SlideMaster.Shapes.Count].Top - 10 < 0)
                                {
                                    if (Math.Abs(presentation.SlideMaster.Width - presentation.SlideMaster.Shapes[presentation.SlideMaster.Shapes.Count].Width - presentation.SlideMaster.Shapes[presentation.SlideMaster.Shapes.Count].Left) < 5)
                                    {
                                        if (Math.Abs(presentation.SlideMaster.Shapes[presentation.SlideMaster.Shapes.Count].Width - 142f) < 5)
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        // The project grade is recounted from zero as the number of tasks with
                        // Grade above 0; for example, task grades 1, 0, 1, 1, 0 give 3. This tally
                        // also runs when no presentation was found, and it then counts whatever
                        // grades the tasks already held.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                        break;
                    }
                case 2:
                    {
                        // Entries are used by position. Entries 0 and 1 are section names and
                        // entry 2 is text that must be absent. Entry 3 is exact text, entry 4 is
                        // text compared after trimming, and entry 5 is a SmartArt layout name.
                        dictionary = new Dictionary<string, object[]>();
                        dictionary.Add(StringTable.Decode(1986), new object[] { "" });
                        dictionary.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(746446), StringTable.Decode(746463), StringTable.Decode(746480), StringTable.Decode(729700), StringTable.Decode(746531), StringTable.Decode(746580) });
                        dictionary.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(746641), StringTable.Decode(746670), StringTable.Decode(746705), StringTable.Decode(730220), StringTable.Decode(746760), StringTable.Decode(746801) });
                        if (presentation != null)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                // Sections are scanned by one-based index: a section named entry 1
                                // must directly follow one named entry 0, and the names are
                                // compared case-sensitively. The i - 1 >= 1 test skips i = 1,
                                // which has no predecessor. Example: sections A, B, C with entries
                                // A and B pass at i = 2; sections A, C, B fail, because the
                                // section before B is C.
                                if (presentation.SectionProperties.Count > 0)
                                {
                                    for (int i = 1; i <= presentation.SectionProperties.Count; i++)
                                    {
                                        if (presentation.SectionProperties.Name(i).Equals(dictionary[StateHolder.AccessVersion][1].ToString()) && i - 1 >= 1)
                                        {
                                            if (presentation.SectionProperties.Name(i - 1).Equals(dictionary[StateHolder.AccessVersion][0].ToString()))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            // Task 1 is graded only when the deck has exactly 6 slides. With any
                            // other count its grade is neither reset nor set here, so it keeps its
                            // earlier value.
                            if (presentation.Slides.Count == 6)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                                try
                                {
                                    // Starts true and becomes false when any text shape on slides
                                    // 1 to 6 has text exactly equal to entry 2. A shape whose text
                                    // only contains entry 2 among other text does not clear the
                                    // flag.
                                    bool textRemoved = true;
                                    for (int i = 1; i <= 6; i++)
                                    {
                                        foreach (Microsoft.Office.Interop.PowerPoint.Shape item in presentation.Slides[i].Shapes)
                                        {
                                            if (item.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                            {
                                                if (item.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                {
                                                    if (item.TextFrame.TextRange.Text.Equals(dictionary[StateHolder.AccessVersion][2].ToString()))
                                                    {
                                                        textRemoved = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (textRemoved)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            // One pass over all slides and shapes feeds five flags for tasks 2 to
                            // 4, and each flag's check is skipped once the flag is set. This loop
                            // has no try, so a COM error here leaves the method with only the
                            // grades written so far.
                            bool textFound = false;
                            bool freeformFound = false;
                            bool trimmedTextFound = false;
                            bool smartArtReversed = false;
                            bool smartArtLayoutFound = false;
                            // Tasks 2 to 4 are only ever set to 1 in this case and are never reset
                            // to 0, so a deck that fails keeps whatever grades they held before.
                            for (int i = 1; i <= presentation.Slides.Count; i++)
                            {
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape item in presentation.Slides[i].Shapes)
                                {
                                    if (!textFound)
                                    {
                                        if (item.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        {
                                            if (item.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                            {
                                                if (item.TextFrame.TextRange.Text.Equals(dictionary[StateHolder.AccessVersion][3].ToString()))
                                                {
                                                    textFound = true;
                                                    // The continue means a shape that satisfies one
                                                    // check is not tested against the later ones. The
                                                    // SmartArt reverse check (smartArtReversed) has no continue, so
                                                    // one SmartArt shape can set both smartArtReversed and smartArtLayoutFound.
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                    if (!freeformFound)
                                    {
                                        // A freeform counts only when it has exactly 8 nodes; 7 or
                                        // 9 nodes leave the flag clear.
                                        if (item.Type == Microsoft.Office.Core.MsoShapeType.msoFreeform)
                                        {
                                            if (item.Nodes.Count == 8)
                                            {
                                                freeformFound = true;
                                                continue;
                                            }
                                        }
                                    }
                                    if (!trimmedTextFound)
                                    {
                                        if (item.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        {
                                            if (item.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                            {
                                                // This check trims the text before comparing, unlike
                                                // the textFound check, which compares the raw text.
                                                if (item.TextFrame.TextRange.Text.Trim().Equals(dictionary[StateHolder.AccessVersion][4].ToString()))
                                                {
                                                    trimmedTextFound = true;
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                    if (!smartArtReversed)
                                    {
                                        // Any SmartArt with Reverse true sets this flag, whatever
                                        // its layout.
                                        if (item.HasSmartArt == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        {
                                            if (item.SmartArt.Reverse == Microsoft.Office.Core.MsoTriState.msoTrue)
                                            {
                                                smartArtReversed = true;
                                            }
                                        }
                                    }
                                    if (!smartArtLayoutFound)
                                    {
                                        if (item.HasSmartArt == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        {
                                            // The layout name is compared with == on strings, so
                                            // the match is exact and case-sensitive.
                                            if (item.SmartArt.Layout.Name == dictionary[StateHolder.AccessVersion][5].ToString())
                                            {
                                                smartArtLayoutFound = true;
                                                continue;
                                            }
                                        }
                                    }
                                    // Once all five flags are set, the shape loop stops early; the
                                    // grades below are then written and the outer break ends the
                                    // slide loop.
                                    if (textFound && freeformFound && trimmedTextFound && smartArtReversed && smartArtLayoutFound)
                                    {
                                        break;
                                    }
                                }
                                // Grades are written after every slide, so a task passes as soon
                                // as its own flags are set, even if the other flags never are.
                                // Task 2 needs the exact text and an 8-node freeform, task 3 the
                                // trimmed text and the layout, and task 4 a reversed SmartArt. The
                                // flags may come from different slides.
                                if (textFound && freeformFound)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                                if (trimmedTextFound && smartArtLayoutFound)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                                if (smartArtReversed)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                }
                                if (textFound && freeformFound && trimmedTextFound && smartArtReversed && smartArtLayoutFound)
                                {
                                    break;
                                }
                            }
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                        break;
                    }
                case 3:
                    {
                        // No entry of this table is read in this case; the checks use fixed
                        // numbers and decoded strings directly.
                        dictionary = new Dictionary<string, object[]>();
                        dictionary.Add(StringTable.Decode(1986), new object[] { "" });
                        dictionary.Add(StringTable.Decode(36425), new object[] { "" });
                        dictionary.Add(StringTable.Decode(17179), new object[] { });
                        // checkPackage gates the package-XML checks below. It is set by either the slide 3
                        // animation condition or the slide 5 chart condition; either one alone is
                        // enough.
                        bool checkPackage = false;
                        if (presentation != null)
                        {
                            // Slides[2] and Slides[3] are read with no count check and no try, so
                            // a deck with fewer than 3 slides throws out of the method.
                            var slide = presentation.Slides[2];
                            foreach (Microsoft.Office.Interop.PowerPoint.Shape item in slide.Shapes)
                            {
                                // Task 0 needs a movie on slide 2 whose lowercased name equals a
                                // decoded string. It must loop until stopped, and its MediaFormat
                                // must start at exactly 5000 and end at exactly 13000. The first
                                // such movie ends the search, and task 0 is only ever set to 1
                                // here.
                                if (item.Type == MsoShapeType.msoMedia && item.MediaType == PpMediaType.ppMediaTypeMovie)
                                {
                                    if (item.Name.ToLower() == StringTable.Decode(746842))
                                    {
                                        if (item.AnimationSettings.PlaySettings.LoopUntilStopped == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        {
                                            if (item.MediaFormat.StartPoint == 5000)
                                            {
                                                if (item.MediaFormat.EndPoint == 13000)
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            slide = presentation.Slides[3];
                            // Slide 3 must have exactly 3 shapes, and its second shape needs a Cut
                            // entry effect that advances on time. No grade is written here.
                            if (slide.Shapes.Count == 3)
                            {
                                Microsoft.Office.Interop.PowerPoint.Shape shape = slide.Shapes[2];
                                if (shape.AnimationSettings.EntryEffect == PpEntryEffect.ppEffectCut)
                                {
                                    {
                                        if (shape.AnimationSettings.AdvanceMode == PpAdvanceMode.ppAdvanceOnTime)
                                        {
                                            checkPackage = true;
                                        }
                                    }
                                }
                            }
                            if (presentation.Slides.Count >= 5)
                            {
                                slide = presentation.Slides[5];
                                // Slide 5 must have exactly 2 shapes, with a chart as the second,
                                // and that chart must enter with Cut on click.
                                if (slide.Shapes.Count == 2)
                                {
                                    Microsoft.Office.Interop.PowerPoint.Shape shape = slide.Shapes[2];
                                    if (shape.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (shape.AnimationSettings.EntryEffect == PpEntryEffect.ppEffectCut)
                                        {
                                            {
                                                if (shape.AnimationSettings.AdvanceMode == PpAdvanceMode.ppAdvanceOnClick)
                                                {
                                                    checkPackage = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Task 3 requires the slide show to run without narration and to
                            // advance using slide timings. Both are read outside any try.
                            if (presentation.SlideShowSettings.ShowWithNarration == Microsoft.Office.Core.MsoTriState.msoFalse)
                            {
                                if (presentation.SlideShowSettings.AdvanceMode == PpSlideShowAdvanceMode.ppSlideShowUseSlideTimings)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                            if (presentation.Slides.Count >= 4)
                            {
                                slide = presentation.Slides[4];
                                try
                                {
                                    // Task 4 passes when shape 2 on slide 4 has a lower
                                    // ZOrderPosition than shape 4, which means it sits behind it.
                                    // A slide with fewer than 4 shapes throws, and this try turns
                                    // that into no grade.
                                    if (slide.Shapes[2].ZOrderPosition < slide.Shapes[4].ZOrderPosition)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            if (checkPackage)
                            {
                                try
                                {
                                    string folderPath = "";
                                    // The folder is deleted first so files from an earlier
                                    // extraction are not read. The delete has its own try because
                                    // the folder may not exist yet.
                                    folderPath = StateHolder.OutputFolder + StringTable.Decode(258113);
                                    try
                                    {
                                        System.IO.Directory.Delete(folderPath, true);
                                    }
                                    catch
                                    {
                                    }
                                    System.IO.Directory.CreateDirectory(folderPath);
                                    // Saved again just before unzipping so the file on disk holds
                                    // the current document.
                                    presentation.Save();
                                    MSXML.DOMDocument domDocument = null;
                                    MSXML.IXMLDOMNode xmlnode = null;
                                    ZipArchive zipArchive = new ZipArchive();
                                    // The saved file is unzipped into the work folder. If the
                                    // unzip or ImportDirectory fails, tasks 1 and 2 keep the
                                    // grades they held.
                                    if (zipArchive.UnZipFile(presentation.FullName, folderPath, true))
                                    {
                                        if (DynamicCallSites.ImportDirectory(folderPath))
                                        {
                                            // Task 1 passes when the first loaded file's XML
                                            // contains a decoded marker string.
                                            domDocument = DynamicCallSites.LoadXmlDocument(folderPath + StringTable.Decode(746851));
                                            if (domDocument != null)
                                            {
                                                if (domDocument.xml.Contains(StringTable.Decode(746894)))
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                                }
                                            }
                                            // domDocument is reused for a second file. For task 2,
                                            // two decoded XPath steps must each find a node. A
                                            // third query must then return more than one node, and
                                            // a fourth node's value must equal a decoded string.
                                            // Finally the XML must contain both the task 1 marker
                                            // and a second decoded string.
                                            domDocument = DynamicCallSites.LoadXmlDocument(folderPath + StringTable.Decode(746923));
                                            if (domDocument != null)
                                            {
                                                // selectSingleNode returns null when nothing
                                                // matches, and each null ends task 2 with no grade.
                                                xmlnode = domDocument.selectSingleNode(StringTable.Decode(730956));
                                                if (xmlnode != null)
                                                {
                                                    xmlnode = xmlnode.selectSingleNode(StringTable.Decode(731063));
                                                    if (xmlnode != null)
                                                    {
                                                        MSXML.IXMLDOMNodeList pars = null;
                                                        // pars is taken from the node found by the second
                                                        // step before xmlnode is overwritten by the fourth
                                                        // query, so both queries start from the same node.
                                                        pars = xmlnode.selectNodes(StringTable.Decode(731174));
                                                        xmlnode = xmlnode.selectSingleNode(StringTable.Decode(731263));
                                                        if (xmlnode != null)
                                                        {
                                                            if (pars != null)
                                                            {
                                                                if (pars.length > 1)
                                                                {
                                                                    // GetNodeValue is given the node and two decoded
                                                                    // strings, and its result must equal a third decoded
                                                                    // string.
                                                                    if (DynamicCallSites.GetNodeValue(xmlnode, StringTable.Decode(731368), StringTable.Decode(731379)) == StringTable.Decode(99704))
                                                                    {
                                                                        if (domDocument.xml.Contains(StringTable.Decode(746894)))
                                                                        {
                                                                            if (domDocument.xml.Contains(StringTable.Decode(746966)))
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
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        // Case 3 never writes zeros, so a task it did not pass keeps its earlier
                        // grade and still counts here if that grade is above 0.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                        break;
                    }
                case 4:
                    {
                        dictionary = new Dictionary<string, object[]>();
                        dictionary.Add(StringTable.Decode(1986), new object[] { "" });
                        // Entry 0 is the slide count 7, entry 1 the expected comment text, and
                        // entry 2 the expected document property value.
                        dictionary.Add(StringTable.Decode(36425), new object[] { 7, StringTable.Decode(746999), StringTable.Decode(747024) });
                        dictionary.Add(StringTable.Decode(17179), new object[] { 7, StringTable.Decode(747079), StringTable.Decode(747106) });
                        bool checkPackage = false;
                        if (presentation != null)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                // Task 0 needs exactly 7 slides, with slide 2 hidden from the
                                // slide show.
                                if (presentation.Slides.Count == Convert.ToInt32(dictionary[StateHolder.AccessVersion][0]))
                                {
                                    if (presentation.Slides[2].SlideShowTransition.Hidden == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                // Task 1 passes when there are no sections at all and the deck
                                // still has 7 slides.
                                if (presentation.SectionProperties.Count == 0)
                                {
                                    if (presentation.Slides.Count == Convert.ToInt32(dictionary[StateHolder.AccessVersion][0]))
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                if (presentation.Slides.Count >= 4)
                                {
                                    if (presentation.Slides[4].Comments.Count > 0)
                                    {
                                        // Only the first comment on slide 4 is read. Its text is
                                        // trimmed and compared with entry 1 ignoring case; for
                                        // example, "  Text " matches an expected "text".
                                        if (string.Compare(presentation.Slides[4].Comments[1].Text.Trim(), dictionary[StateHolder.AccessVersion][1].ToString(), true) == 0)
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                if (presentation.Slides.Count >= 3)
                                {
                                    // Shape 3 on slide 3 must report automatic picture colour, and
                                    // that only sets checkPackage; task 3 is graded from the
                                    // package XML below. If reading this property throws,
                                    // checkPackage stays false and task 3 stays 0.
                                    if (presentation.Slides[3].Shapes[3].PictureFormat.ColorType == Microsoft.Office.Core.MsoPictureColorType.msoPictureAutomatic)
                                    {
                                        checkPackage = true;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                // The document property named by a decoded string is read through
                                // DynamicCallSites.GetDocumentProperty. A null result leaves task
                                // 4 at 0; otherwise the text is compared with entry 2 ignoring
                                // case.
                                object property = DynamicCallSites.GetDocumentProperty(presentation, StringTable.Decode(27643));
                                if (property != null)
                                {
                                    if (string.Compare(property.ToString(), dictionary[StateHolder.AccessVersion][2].ToString(), true) == 0)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        // This block sits outside the null check, but checkPackage can only be true when a
                        // presentation was found.
                        if (checkPackage)
                        {
                            try
                            {
                                string folderPath = "";
                                folderPath = StateHolder.OutputFolder + StringTable.Decode(258113);
                                try
                                {
                                    System.IO.Directory.Delete(folderPath, true);
                                }
                                catch
                                {
                                }
                                System.IO.Directory.CreateDirectory(folderPath);
                                presentation.Save();
                                MSXML.DOMDocument domDocument = null;
                                ZipArchive zipArchive = new ZipArchive();
                                // The unzip and the import must both succeed before any file is
                                // loaded.
                                if (zipArchive.UnZipFile(presentation.FullName, folderPath, true))
                                {
                                    if (DynamicCallSites.ImportDirectory(folderPath))
                                    {
                                        domDocument = DynamicCallSites.LoadXmlDocument(folderPath + StringTable.Decode(746851));
                                        if (domDocument != null)
                                        {
                                            if (domDocument.xml.Contains(StringTable.Decode(747127)))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        // The tally counts every entry in Tasks that is above 0, whatever the
                        // length of the list.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                        break;
                    }
                case 5:
                    {
                        dictionary = new Dictionary<string, object[]>();
                        dictionary.Add(StringTable.Decode(1986), new object[] { "" });
                        // Entries 0, 2, 4, 5, 8 and 11 are slide indexes (7, 4, 6, 2, 6, 6) and
                        // entry 3 is an RGB fill value. Entry 13 is the shape index 3. The strings
                        // are expected texts, a layout name, a quick style name and comment text.
                        dictionary.Add(StringTable.Decode(36425), new object[] { 7, StringTable.Decode(747192), 4, 15773696, 6, 2, StringTable.Decode(747223), StringTable.Decode(747252), 6, StringTable.Decode(747285), StringTable.Decode(192332), 6, StringTable.Decode(747304), 3 });
                        dictionary.Add(StringTable.Decode(17179), new object[] { 7, StringTable.Decode(747349), 4, 15773696, 6, 2, StringTable.Decode(747392), StringTable.Decode(747423), 6, StringTable.Decode(747466), StringTable.Decode(747495), 6, StringTable.Decode(747524), 3 });
                        if (presentation != null)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                // Task 0 needs the first shape's text on slide 7 to equal entry 1
                                // exactly, with no trimming or case folding.
                                if (presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][0])].Shapes[1].TextFrame.TextRange.Text == dictionary[StateHolder.AccessVersion][1].ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                // Task 1 needs slide 7 to use the blank layout.
                                if (presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][0])].Layout == Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutBlank)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                int count = 0;
                                // Counts 24-point stars on slide 4 whose fill ForeColor.RGB equals
                                // entry 3, and exactly 2 are needed. Reaching a group shape stops
                                // the loop, so stars after it are not counted; two stars before
                                // the group still pass.
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape item in presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][2])].Shapes)
                                {
                                    if (item.Type == MsoShapeType.msoGroup)
                                    {
                                        break;
                                    }
                                    if (item.AutoShapeType == MsoAutoShapeType.msoShape24pointStar)
                                    {
                                        if (item.Fill.ForeColor.RGB == Convert.ToInt32(dictionary[StateHolder.AccessVersion][3]))
                                        {
                                            count += 1;
                                        }
                                    }
                                }
                                if (count == 2)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                // top1 and top2 hold horizontal centres (Left + Width / 2) and
                                // left1 and left2 hold vertical centres (Top + Height / 2),
                                // truncated to int. The first two pictures on slide 6, or shapes
                                // with the decoded name, must share both centres. Example: Left
                                // 100 and Width 200 give 200, and a second shape at Left 150 with
                                // Width 100 also gives 200.
                                int top1 = 0;
                                int top2 = 0;
                                int left1 = 0;
                                int left2 = 0;
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape item in presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][4])].Shapes)
                                {
                                    if (item.Type == MsoShapeType.msoPicture || item.Name == StringTable.Decode(730897))
                                    {
                                        // A top1 of 0 marks that no match has been stored yet.
                                        // With no matching shapes all four values stay 0 and the
                                        // comparison below passes; with one match the second pair
                                        // stays 0.
                                        if (top1 == 0)
                                        {
                                            top1 = (int)(item.Left + item.Width / 2);
                                            left1 = (int)(item.Top + item.Height / 2);
                                        }
                                        else
                                        {
                                            top2 = (int)(item.Left + item.Width / 2);
                                            left2 = (int)(item.Top + item.Height / 2);
                                            break;
                                        }
                                    }
                                }
                                if (top1 == top2 && left1 == left2)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape item in presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][5])].Shapes)
                                {
                                    // Only the first SmartArt on slide 2 is judged. Its layout
                                    // name and quick style name must equal entries 6 and 7, and
                                    // the break stops the loop either way.
                                    if (item.HasSmartArt == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (item.SmartArt.Layout.Name == dictionary[StateHolder.AccessVersion][6].ToString() && item.SmartArt.QuickStyle.Name == dictionary[StateHolder.AccessVersion][7].ToString())
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                        }
                                        break;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                            try
                            {
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape item in presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][8])].Shapes)
                                {
                                    // Task 5 passes for any text shape on slide 6 whose text
                                    // contains both entry 9 and entry 10, in either order.
                                    if (item.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (item.TextFrame.TextRange.Text.Contains(dictionary[StateHolder.AccessVersion][9].ToString()))
                                        {
                                            if (item.TextFrame.TextRange.Text.Contains(dictionary[StateHolder.AccessVersion][10].ToString()))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 0;
                            try
                            {
                                // Task 6 reads the first comment on slide 6, and its text must
                                // equal entry 12. Its Left must be within 1 point of shape 3's
                                // Left plus the width of the shape at index entry 13 (also 3,
                                // passed as object), and its Top within 1 point of that shape's
                                // Top. Example: Left 400 and Width 200 need a comment Left between
                                // 599 and 601.
                                if (presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][11])].Comments[1].Text == dictionary[StateHolder.AccessVersion][12].ToString())
                                {
                                    if (Math.Abs(presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][11])].Comments[1].Left - (presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][11])].Shapes[3].Left + presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][11])].Shapes[dictionary[StateHolder.AccessVersion][13]].Width)) < 1)
                                    {
                                        if (Math.Abs(presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][11])].Shapes[dictionary[StateHolder.AccessVersion][13]].Top - presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][11])].Comments[1].Top) < 1)
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        // Seven tasks, numbered 0 to 6, are graded in this case, and each one that
                        // is above 0 adds 1.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                        break;
                    }
                case 6:
                    {
                        dictionary = new Dictionary<string, object[]>();
                        dictionary.Add(StringTable.Decode(1986), new object[] { "" });
                        // Entries 0 and 1 are the watermark height 540 and width 345, and entry 2
                        // is the slide count 7. Entries 3 and 4 are texts, and entries 5 and 6 are
                        // the slide indexes 4 and 2. Entries 7 and 8 give the target ratio 500 /
                        // 330, and entries 10 and 11 point to slide 1 and shape 1 for the
                        // animation check.
                        dictionary.Add(StringTable.Decode(36425), new object[] { 540, 345, 7, StringTable.Decode(747545), StringTable.Decode(747560), 4, 2, 500d, 330d, StringTable.Decode(747575), 1, 1 });
                        dictionary.Add(StringTable.Decode(17179), new object[] { 540, 345, 7, StringTable.Decode(747545), StringTable.Decode(747608), 4, 2, 500d, 330d, StringTable.Decode(747617), 1, 1 });
                        if (presentation != null)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                // Task 0 scans the slide master for a watermark picture exactly
                                // 540 high and 345 wide and centred horizontally. The try wraps
                                // the whole loop, so an exception from any shape ends the search
                                // with the grade at 0.
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape item in presentation.SlideMaster.Shapes)
                                {
                                    if (item.PictureFormat.ColorType == Microsoft.Office.Core.MsoPictureColorType.msoPictureWatermark)
                                    {
                                        if (item.Height == Convert.ToInt32(dictionary[StateHolder.AccessVersion][0]))
                                        {
                                            if (item.Width == Convert.ToInt32(dictionary[StateHolder.AccessVersion][1]))
                                            {
                                                // Left must equal half the master width minus half
                                                // the shape width, with no tolerance; for example,
                                                // master width 960 and shape width 345 need a Left
                                                // of exactly 307.5.
                                                if (item.Left == presentation.SlideMaster.Width / 2f - item.Width / 2f)
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                // Task 1 needs exactly 7 slides. The first shape on slide 5 (7 -
                                // 2) must contain entry 3, and the first shape on slide 6 (7 - 1)
                                // must contain entry 4.
                                if (presentation.Slides.Count == Convert.ToInt32(dictionary[StateHolder.AccessVersion][2]))
                                {
                                    if (presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][2]) - 2].Shapes[1].TextFrame.TextRange.Text.Contains(dictionary[StateHolder.AccessVersion][3].ToString()))
                                    {
                                        if (presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][2]) - 1].Shapes[1].TextFrame.TextRange.Text.Contains(dictionary[StateHolder.AccessVersion][4].ToString()))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                int count = 0;
                                // On slide 4, any text shape set to 2 columns zeroes the count and
                                // fails the task at once. Otherwise the task needs at least one
                                // text shape with a single column. A 2-column shape found after
                                // single-column ones still undoes their count.
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape item in presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][5])].Shapes)
                                {
                                    if (item.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (item.TextFrame2.Column.Number == 2)
                                        {
                                            count = 0;
                                            break;
                                        }
                                    }
                                    if (item.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (item.TextFrame2.Column.Number == 1)
                                        {
                                            count += 1;
                                        }
                                    }
                                }
                                if (count > 0)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                int count = 0;
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape item in presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][6])].Shapes)
                                {
                                    // Each shape's width-to-height ratio on slide 2, rounded to
                                    // one decimal, is compared with 500 / 330 (about 1.515)
                                    // rounded the same way, which gives 1.5. Exactly one shape
                                    // must match: 450 by 300 gives 1.5 and counts, 400 by 300
                                    // gives 1.3 and does not, and two matching shapes fail.
                                    if (Math.Round((item.Width / item.Height), 1) == Math.Round(Convert.ToDouble(dictionary[StateHolder.AccessVersion][7]) / Convert.ToDouble(dictionary[StateHolder.AccessVersion][8]), 1))
                                    {
                                        count += 1;
                                    }
                                }
                                if (count == 1)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                // Reads shape 2 of each slide in order. The first slide where that
                                // shape holds a chart decides the task, which passes only for a
                                // clustered 3-D bar chart. A slide with fewer than 2 shapes throws
                                // before that point and leaves the grade at 0.
                                foreach (Microsoft.Office.Interop.PowerPoint.Slide item in presentation.Slides)
                                {
                                    Microsoft.Office.Interop.PowerPoint.Shape shape = item.Shapes[2];
                                    if (shape.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (shape.Chart.ChartType != Microsoft.Office.Core.XlChartType.xl3DBarClustered)
                                        {
                                            break;
                                        }
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                        break;
                                    }
                                }
                            }
                            catch
                            {
                            }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                            try
                            {
                                // Task 5 reads slide 1 (entry 10). The first effect of its main
                                // animation sequence must be the pentagon motion path and must
                                // target shape 1 (entry 11), matched by name. A slide with no
                                // animations throws and leaves 0.
                                Microsoft.Office.Interop.PowerPoint.Shape shape = presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][10])].Shapes[Convert.ToInt32(dictionary[StateHolder.AccessVersion][11])];
                                if (presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][10])].TimeLine.MainSequence[1].EffectType == Microsoft.Office.Interop.PowerPoint.MsoAnimEffect.msoAnimEffectPathPentagon)
                                {
                                    if (presentation.Slides[Convert.ToInt32(dictionary[StateHolder.AccessVersion][10])].TimeLine.MainSequence[1].Shape.Name == shape.Name)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                        // Six tasks, numbered 0 to 5, are graded in this case and tallied the same
                        // way.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                        break;
                    }
                case 7:
                    {
                        dictionary = new Dictionary<string, object[]>();
                        dictionary.Add(StringTable.Decode(1986), new object[] { "" });
                        // Entry 0 is the expected text on the last slide and entry 1 the custom
                        // show name. Entry 2 is a nested array of expected slide IDs, which
                        // differs between the two version keys. Entries 3 and 4 are two slide
                        // titles.
                        dictionary.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(328237), StringTable.Decode(286309), new object[] { 0, 260, 264, 262 }, StringTable.Decode(747640), StringTable.Decode(747681) });
                        dictionary.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(421622), StringTable.Decode(286309), new object[] { 0, 264, 262, 263 }, StringTable.Decode(323641), StringTable.Decode(747714) });
                        if (presentation != null)
                        {
                            // Checks in this case have no try and only ever set grades to 1, so an
                            // exception leaves the method and a failed task keeps its earlier
                            // grade. Task 0 needs exactly one hyperlink on slide 1, and its
                            // address must contain a decoded string.
                            if (presentation.Slides[1].Hyperlinks.Count == 1)
                            {
                                if (presentation.Slides[1].Hyperlinks[1].Address.Contains(StringTable.Decode(747749)))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                }
                            }
                            if (presentation.Slides.Count >= 2)
                            {
                                // Task 1 needs at least 2 slides and reads the first shape on the
                                // last slide, whose text must equal entry 0 exactly.
                                if (presentation.Slides[presentation.Slides.Count].Shapes.Count > 0 && presentation.Slides[presentation.Slides.Count].Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    if (presentation.Slides[presentation.Slides.Count].Shapes[1].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (presentation.Slides[presentation.Slides.Count].Shapes[1].TextFrame.TextRange.Text.Equals(dictionary[StateHolder.AccessVersion][0].ToString()))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                        }
                                    }
                                }
                            }
                            if (presentation.SlideShowSettings.NamedSlideShows.Count == 1)
                            {
                                // The only named slide show must have entry 1 as its name,
                                // compared ignoring case.
                                if (string.Compare(presentation.SlideShowSettings.NamedSlideShows[1].Name, dictionary[StateHolder.AccessVersion][1].ToString(), true) == 0)
                                {
                                    if (presentation.SlideShowSettings.NamedSlideShows[1].Count == 3)
                                    {
                                        // The custom show must hold 3 slides. SlideIDs comes back
                                        // as an array that starts at 1, and each ID is compared by
                                        // position with the expected list (entry 0 is padding)
                                        // using Equals on boxed values.
                                        Array idArray = (Array)presentation.SlideShowSettings.NamedSlideShows[1].SlideIDs;
                                        int count = 0;
                                        // Example for the expected list 0, 260, 264, 262: returned
                                        // IDs 260, 264, 262 match at every position and give a
                                        // count of 3, which passes; 264, 260, 262 give a count of
                                        // 1 and fail.
                                        for (int i = 0; i < idArray.Length; i++)
                                        {
                                            if (idArray.GetValue(idArray.GetLowerBound(0) + i).Equals((dictionary[StateHolder.AccessVersion][2] as object[])[i + 1]))
                                            {
                                                count += 1;
                                            }
                                        }
                                        if (count == idArray.Length)
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                        }
                                    }
                                }
                            }
                            // count2 counts the visible slides whose transition is reveal smooth
                            // right, for task 5.
                            int count2 = 0;
                            foreach (Microsoft.Office.Interop.PowerPoint.Slide item in presentation.Slides)
                            {
                                bool hasTitleText = false;
                                // Each slide's first shape is treated as its title, and
                                // hasTitleText records whether that shape held any text. Slides
                                // without title text can still pass task 3 through a chart in
                                // shape 1 below.
                                if (item.Shapes.Count > 0 && item.Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    if (item.Shapes[1].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        hasTitleText = true;
                                        // A title equal to entry 3, ignoring case, passes task 3
                                        // when any shape on that slide is a sunburst chart.
                                        if (string.Compare(item.Shapes[1].TextFrame.TextRange.Text, dictionary[StateHolder.AccessVersion][3].ToString(), true) == 0)
                                        {
                                            foreach (Microsoft.Office.Interop.PowerPoint.Shape item2 in item.Shapes)
                                            {
                                                if (item2.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                {
                                                    if (item2.Chart.ChartType == Microsoft.Office.Core.XlChartType.xlSunburst)
                                                    {
                                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                                    }
                                                }
                                            }
                                        }
                                        else if (string.Compare(item.Shapes[1].TextFrame.TextRange.Text, dictionary[StateHolder.AccessVersion][4].ToString(), true) == 0)
                                        {
                                            foreach (Microsoft.Office.Interop.PowerPoint.Shape item2 in item.Shapes)
                                            {
                                                if (item2.HasTable == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                {
                                                    // On a slide whose title equals entry 4, ignoring
                                                    // case, the first table whose first row is within
                                                    // 2.5 points of 72 high passes task 4. For example,
                                                    // 70 passes with a difference of 2 and 69 fails with
                                                    // a difference of 3.
                                                    if (Math.Abs(item2.Table.Rows[1].Height - 72f) < 2.5)
                                                    {
                                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // A slide whose first shape has no text, or no text frame, passes
                                // task 3 when that first shape is itself a sunburst chart.
                                if (!hasTitleText && item.Shapes.Count > 0)
                                {
                                    if (item.Shapes[1].HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (item.Shapes[1].Chart.ChartType == Microsoft.Office.Core.XlChartType.xlSunburst)
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                        }
                                    }
                                }

                                // Hidden slides are skipped; of the rest, only those whose entry
                                // effect is reveal smooth right are counted.
                                if (item.SlideShowTransition.Hidden == Microsoft.Office.Core.MsoTriState.msoFalse)
                                {
                                    if (item.SlideShowTransition.EntryEffect == PpEntryEffect.ppEffectRevealSmoothRight)
                                    {
                                        count2++;
                                    }
                                }
                            }
                            // Exactly 14 slides must be counted. A 15-slide deck with one hidden
                            // slide passes if the other 14 use the effect, while 15 visible slides
                            // with the effect fail.
                            if (count2 == 14)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                            }
                            // Task 6 passes when the presentation is marked final.
                            if (presentation.Final == true)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
                            }
                        }
                        // This case never writes zeros, so the tally also counts grades above 0
                        // left over from before.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (DynamicBinder.MOS2016_TASK item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                        break;

                    }
            }
            // The value returned is always 0.
            return 0;
        }
    }
}
