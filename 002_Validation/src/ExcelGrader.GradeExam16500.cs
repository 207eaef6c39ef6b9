/*
 * Grades one project of a PowerPoint exam by reading a presentation that is already open in
 * PowerPoint through COM interop, and writes pass or fail values into the task grades of the
 * result entry chosen by StateHolder.ResultIndex. GradeExam16500 first looks for the open
 * presentation whose path holds the project's marker. It saves that presentation and waits for the
 * save, then runs the check block for projectNumber 1 to 7. Each block builds a small table of
 * expected values keyed by version and reads the array for StateHolder.AccessVersion; some checks
 * also unzip the saved file and search its XML parts. Each block ends by setting the project grade
 * to the number of tasks with a positive grade.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using MSXML;
using System.IO;
using System.Windows;
using System.Xml;
using Microsoft.Office.Core;
using Office = Microsoft.Office.Core;
using System.Linq;
using System.Windows.Controls;
using Timer = System.Timers.Timer;
using System.Diagnostics;
using Microsoft.Office.Interop;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Security.Cryptography;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;
using Shape = Microsoft.Office.Interop.PowerPoint.Shape;
using ADODB;
using Application = Microsoft.Office.Interop.PowerPoint.Application;
using FileInfo = System.IO.FileInfo;
using Point = System.Drawing.Point;
using Word = Microsoft.Office.Interop.Word;
using XmlDocument = MSXML.DOMDocument;
using XmlNode = MSXML.IXMLDOMNode;
using XmlNodeList = MSXML.IXMLDOMNodeList;
using System.Runtime.InteropServices.ComTypes;

namespace Validation
{
    partial class ExcelGrader
    {
        /// <summary>
        /// The only value returned is 0; results reach the caller through the grades stored in
        /// DynamicBinder.Entries. Projects are indexed from 0, so project 1 is Projects[0], and
        /// tasks are indexed from 0 as well. A projectNumber outside 1 to 7 matches no case, so
        /// only the save step below runs.
        /// </summary>
        int GradeExam16500(int examId, int projectNumber)
        {
            // Stays null unless a presentation matches below; each case tests it before it reads
            // the document.
            Presentation presentation = null;
            // ConnectPowerPoint fills both refs. If it leaves presentations null, presentation
            // stays null, and every case then only recomputes the project total from the grades
            // already stored.
            ConnectPowerPoint(ref presentations, ref powerPointApp);
            if (presentations != null)
            {
                if (presentations.Count > 0)
                {
                    // The first candidate in collection order whose lowercased full path contains
                    // the decoded prefix followed by the project number wins, and the break stops
                    // the search. For project 4 the text searched for ends in "4". Only the path
                    // is lowercased, so a match needs the decoded prefix to be lowercase already.
                    foreach (Presentation candidate in presentations)
                    {
                        if (candidate.FullName.ToLower().Contains(StringTable.Decode(729059)
                            + projectNumber.ToString()))
                        {
                            presentation = candidate;
                            break;
                        }
                    }
                }

            }

            // If no presentation matched, the calls on the null reference throw and the empty
            // catch skips the save and the wait.
            try
            {
                // Alerts are turned off so that Save cannot stop on a dialog while grading waits.
                powerPointApp.DisplayAlerts = PpAlertLevel.ppAlertsNone;
                presentation.Save();
                Stopwatch csw = new Stopwatch();//计时开始
                csw.Start();
                // Polls the Saved flag every 100 ms for at most 4000 ms, which is about 40 rounds.
                // The loop ends as soon as PowerPoint reports msoTrue, and the time limit keeps a
                // save that never finishes from holding up grading.
                while (presentation.Saved != Microsoft.Office.Core.MsoTriState.msoTrue && csw.ElapsedMilliseconds < 4000)
                {
                    MemoryCleaner.Refresh();
                    Thread.Sleep(100);//毫秒
                }
                csw.Stop();
            }
            catch { }
            // Restoring the alert level has its own try, so it still runs when the save above
            // threw.
            try
            {
                powerPointApp.DisplayAlerts = PpAlertLevel.ppAlertsAll;
            }
            catch { }

            // Each case fills targetData with three arrays under decoded keys, and the checks
            // index into the array stored under StateHolder.AccessVersion. The meaning of each
            // position is fixed only by the checks that read it, so both version arrays must keep
            // the same order.
            Dictionary<string, object[]> targetData = null;
            switch (projectNumber)
            {
                case 1:
                    {
                        targetData = new Dictionary<string, object[]>();
                        targetData.Add(StringTable.Decode(1986), new object[] { "" });

                        targetData.Add(StringTable.Decode(36425), new object[] {
                            StringTable.Decode(746251),
                            StringTable.Decode(746270),
                            StringTable.Decode(746317)
                        });
                        targetData.Add(StringTable.Decode(17179), new object[] {
                            StringTable.Decode(746251),
                            StringTable.Decode(746356),
                            StringTable.Decode(746407)
                        });
                        // From here on, each task is set to 0 before its check, so a check that
                        // fails or throws leaves a fail. The empty catch turns any COM error into
                        // that fail.
                        if (presentation != null)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                // PowerPoint slides are indexed from 1, so Slides[2] is the second
                                // slide. Only the first shape whose text contains expected item 0
                                // is judged, and its paragraphs must use picture bullets. Any
                                // other bullet type stops the scan with the grade still 0.
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape s in presentation.Slides[2].Shapes)
                                {
                                    if (s.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (s.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        {
                                            if (s.TextFrame.TextRange.Text.Contains(targetData[StateHolder.AccessVersion][0].ToString()))
                                            {
                                                if (s.TextFrame.TextRange.Paragraphs(1, -1).ParagraphFormat.Bullet.Type != PpBulletType.ppBulletPicture)
                                                {
                                                    break;
                                                }
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }

                            // Only the first table shape on the seventh slide is judged. It passes
                            // with 6 rows, 3 columns and LastCol set, and the scan ends after it
                            // whether or not it passes.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape s in presentation.Slides[7].Shapes)
                                {
                                    if (s.HasTable == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (s.Table.Rows.Count != 6)
                                        {
                                            break;
                                        }
                                        if (s.Table.Columns.Count != 3 || s.Table.LastCol == false)
                                        {
                                            break;
                                        }
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                        break;
                                    }
                                }
                            }
                            catch { }

                            // The notes master must hold exactly two shapes, and each shape name
                            // must appear in the expected array. isHave3 marks a name that is
                            // missing from the list.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                if (presentation.NotesMaster.Shapes.Count == 2)
                                {
                                    bool isHave3 = false;
                                    foreach (Microsoft.Office.Interop.PowerPoint.Shape s in presentation.NotesMaster.Shapes)
                                    {
                                        // Enumerable.Contains on the object array uses Equals, so
                                        // the boxed strings are compared by value and with case.
                                        if (!Enumerable.Contains(targetData[StateHolder.AccessVersion], (object)s.Name))
                                        {
                                            isHave3 = true; break;
                                        }
                                    }
                                    if (!isHave3)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                    }
                                }
                            }
                            catch { }
                            // Passes only when the notes pages are set to portrait, which is
                            // msoOrientationVertical.
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                if (presentation.PageSetup.NotesOrientation == Microsoft.Office.Core.MsoOrientation.msoOrientationVertical)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                            catch { }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                // Shapes[Count] is the last shape on the slide master. It needs
                                // its right edge within 5 points of the master width and its top
                                // above 10 points. Example: master width 720, shape left 578 and
                                // width 142 give 720 - 142 - 578 = 0, which is under 5.
                                if ((Math.Abs(presentation.SlideMaster.Width - presentation.SlideMaster.Shapes[presentation.SlideMaster.Shapes.Count].Width - presentation.SlideMaster.Shapes[presentation.SlideMaster.Shapes.Count].Left) < 5) && presentation.SlideMaster.Shapes[presentation.SlideMaster.Shapes.Count].Top - 10 < 0)
                                {
                                    // The same last shape must also be within 5 points of 142
                                    // wide, so widths from 137 to 147 exclusive pass.
                                    if (Math.Abs(presentation.SlideMaster.Shapes[presentation.SlideMaster.Shapes.Count].Width - 142) < 5)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                    }
                                }
                            }
                            catch { }
                        }

                        // The project grade is the number of tasks with a positive grade. Example:
                        // task grades 1, 0, 1, 1, 0 give a project grade of 3.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (var item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
                case 2:
                    {
                        targetData = new Dictionary<string, object[]>();
                        targetData.Add(StringTable.Decode(1986), new object[] { "" });
                        // Positions used below: 0 and 1 are section names, 2 is text that must not
                        // appear on any slide, 3 and 4 are texts to find, and 5 is a SmartArt
                        // layout name.
                        targetData.Add(StringTable.Decode(36425), new object[] {
                            StringTable.Decode(746446),
                            StringTable.Decode(746463),
                            StringTable.Decode(746480),
                            StringTable.Decode(729700),
                            StringTable.Decode(746531),
                            StringTable.Decode(746580)
                        });
                        targetData.Add(StringTable.Decode(17179), new object[] {
                            StringTable.Decode(746641),
                            StringTable.Decode(746670),
                            StringTable.Decode(746705),
                            StringTable.Decode(730220),
                            StringTable.Decode(746760),
                            StringTable.Decode(746801)
                        });                         
                        if (presentation != null)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                // Section names are read by a 1-based index. The task passes when
                                // a section named item 1 comes directly after one named item 0.
                                // The test i - 1 >= 1 skips the first section, which has nothing
                                // before it.
                                if (presentation.SectionProperties.Count > 0)
                                {
                                    for (int i = 1; i <= presentation.SectionProperties.Count; i++)
                                    {
                                        string csName = presentation.SectionProperties.Name(i);
                                        if (csName.Equals(targetData[StateHolder.AccessVersion][1].ToString()))
                                        {
                                            if (i - 1 >= 1)
                                            {
                                                string csfpeName = presentation.SectionProperties.Name(i - 1);
                                                if (csfpeName.Equals(targetData[StateHolder.AccessVersion][0].ToString()))
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }

                            // This check runs only when there are exactly six slides. With any
                            // other count, Tasks[1] is neither reset nor set and keeps its earlier
                            // value. The task passes when no shape text on slides 1 to 6 equals
                            // item 2 exactly.
                            if (presentation.Slides.Count == 6)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                                try
                                {
                                    bool isPass = true;
                                    for (int i = 1; i <= 6; i++)
                                    {
                                        foreach (Microsoft.Office.Interop.PowerPoint.Shape s in presentation.Slides[i].Shapes)
                                        {
                                            if (s.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                            {
                                                if (s.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                                {
                                                    if (s.TextFrame.TextRange.Text.Equals(targetData[StateHolder.AccessVersion][2].ToString()))
                                                    {
                                                        isPass = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (isPass)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                                catch { }
                            }
                            // These flags are gathered across all slides. Flag 1 is text equal to
                            // item 3, flag 2 is a freeform with 8 nodes, flag 3 is trimmed text
                            // equal to item 4, flag 4 is a reversed SmartArt, and flag 5 is a
                            // SmartArt whose layout is named item 5.
                            bool isHave1 = false,
                                isHave2 = false,
                                isHave3 = false,
                                isHave4 = false,
                                isHave5 = false;
                            for (int i = 1; i <= presentation.Slides.Count; i++)
                            {
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape s in presentation.Slides[i].Shapes)
                                {
                                    // After a match, continue moves on to the next shape, so one
                                    // shape sets at most one of flags 1, 2, 3 and 5. Flag 4 has no
                                    // continue, so the same SmartArt shape can set both flag 4 and
                                    // flag 5.
                                    if (isHave1 == false)
                                    {
                                        if (s.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        {
                                            if (s.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                            {
                                                if (s.TextFrame.TextRange.Text.Equals(targetData[StateHolder.AccessVersion][3].ToString()))
                                                {
                                                    isHave1 = true;
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                    if (isHave2 == false)
                                    {
                                        // Only freeform shapes count here. Nodes.Count must be
                                        // exactly 8, so a freeform with 7 or 9 nodes is passed
                                        // over.
                                        if (s.Type == Microsoft.Office.Core.MsoShapeType.msoFreeform)
                                        {
                                            if (s.Nodes.Count == 8)
                                            {
                                                isHave2 = true;
                                                continue;
                                            }
                                        }
                                    }
                                    if (isHave3 == false)
                                    {
                                        if (s.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        {
                                            if (s.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                            {
                                                if (s.TextFrame.TextRange.Text.Trim().Equals(targetData[StateHolder.AccessVersion][4].ToString()))
                                                {
                                                    isHave3 = true;
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                    if (isHave4 == false)
                                    {
                                        if (s.HasSmartArt == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        {
                                            if (s.SmartArt.Reverse == Microsoft.Office.Core.MsoTriState.msoTrue)
                                            {
                                                isHave4 = true;
                                            }
                                        }
                                    }
                                    if (isHave5 == false)
                                    {
                                        if (s.HasSmartArt == Microsoft.Office.Core.MsoTriState.msoTrue)
                                        {
                                            if (s.SmartArt.Layout.Name == targetData[StateHolder.AccessVersion][5].ToString())
                                            {
                                                isHave5 = true;
                                                continue;
                                            }
                                        }
                                    }
                                    if (isHave1 && isHave2 && isHave3 && isHave4 && isHave5)
                                        break;
                                }

                                // Grades are written after each slide, so a task passes as soon as
                                // the slides scanned so far have set its flags. Tasks[2] needs
                                // flags 1 and 2, Tasks[3] needs flags 3 and 5, and Tasks[4] needs
                                // flag 4. These three tasks are not set to 0 in this case, so when
                                // a check fails they keep their earlier values.
                                if (isHave1 && isHave2)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                                if (isHave3 && isHave5)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                                if (isHave4)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                }
                                // Once all five flags are set, the inner break has already ended
                                // the shape scan, and this break ends the slide scan.
                                if (isHave1 && isHave2 && isHave3 && isHave4 && isHave5)
                                {
                                    break;
                                }

                            }

                        }
                        // The total is recounted from all tasks of the project, including any that
                        // this case did not write.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (var item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
                case 3:
                    {
                        targetData = new Dictionary<string, object[]>();
                        targetData.Add(StringTable.Decode(1986), new object[] { "" });
                        targetData.Add(StringTable.Decode(36425), new object[] { "" });
                        targetData.Add(StringTable.Decode(17179), new object[] { });

                        // isPassTask4 is set by either of two animation checks below, and it gates
                        // the XML inspection that decides Tasks[1] and Tasks[2]. No task in this
                        // case is set to 0 first; each check only writes a 1, so a check that
                        // fails leaves the grade already stored.
                        bool isPassTask4 = false;
                        if (presentation != null)
                        {
                            // Only the second slide's shapes are searched. The first movie whose
                            // lowercased name equals the decoded name passes if it loops until
                            // stopped and is trimmed to start at 5000 and end at 13000.
                            // MediaFormat points are in milliseconds, so this is a 5 to 13 second
                            // clip.
                            Slide cSlide = presentation.Slides[2];
                            foreach (Microsoft.Office.Interop.PowerPoint.Shape s in cSlide.Shapes)
                            {
                                if (s.Type == Microsoft.Office.Core.MsoShapeType.msoMedia)
                                {
                                    if (s.MediaType == Microsoft.Office.Interop.PowerPoint.PpMediaType.ppMediaTypeMovie)
                                    {
                                        if (s.Name.ToLower() == StringTable.Decode(746842))
                                        {
                                            if (s.AnimationSettings.PlaySettings.LoopUntilStopped == Microsoft.Office.Core.MsoTriState.msoTrue)
                                            {
                                                if (s.MediaFormat.StartPoint == 5000)
                                                {
                                                    if (s.MediaFormat.EndPoint == 13000)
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

                            // The third slide must have exactly three shapes, and its second shape
                            // must enter with a Cut effect that advances on time.
                            cSlide = presentation.Slides[3];
                            if (cSlide.Shapes.Count == 3)
                            {
                                Microsoft.Office.Interop.PowerPoint.Shape s = cSlide.Shapes[2];
                                if (s.AnimationSettings.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectCut)
                                {
                                    if (s.AnimationSettings.AdvanceMode == Microsoft.Office.Interop.PowerPoint.PpAdvanceMode.ppAdvanceOnTime)
                                    {
                                        isPassTask4 = true;
                                    }
                                }
                            }

                            // The fifth slide must have exactly two shapes, and the second must be
                            // a chart that enters with Cut and advances on click. Either this
                            // check or the third-slide check is enough to set isPassTask4.
                            if (presentation.Slides.Count >= 5)
                            {
                                cSlide = presentation.Slides[5];
                                if (cSlide.Shapes.Count == 2)
                                {
                                    Microsoft.Office.Interop.PowerPoint.Shape s = cSlide.Shapes[2];//图表
                                    if (s.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (s.AnimationSettings.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectCut)
                                        {
                                            if (s.AnimationSettings.AdvanceMode == Microsoft.Office.Interop.PowerPoint.PpAdvanceMode.ppAdvanceOnClick)
                                            {
                                                isPassTask4 = true;
                                            }
                                        }
                                    }
                                }
                            }

                            // Tasks[3] passes when the show runs without narration and advances
                            // using slide timings.
                            if (presentation.SlideShowSettings.ShowWithNarration == Office.MsoTriState.msoFalse)
                            {
                                if (presentation.SlideShowSettings.AdvanceMode == Microsoft.Office.Interop.PowerPoint.PpSlideShowAdvanceMode.ppSlideShowUseSlideTimings)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }

                            if (presentation.Slides.Count >= 4)
                            {
                                cSlide = presentation.Slides[4];
                                try
                                {
                                    // Tasks[4] passes when the second shape on slide 4 lies lower
                                    // in the z-order, that is further back, than the fourth. With
                                    // fewer than four shapes the read fails and the catch leaves
                                    // the grade as it was.
                                    if (cSlide.Shapes[2].ZOrderPosition < cSlide.Shapes[4].ZOrderPosition)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                    }
                                }
                                catch { }
                            }

                            if (isPassTask4)
                            {
                                try
                                {
                                    string ctempPath = "";
                                    // The temporary folder under OutputFolder is deleted first, so
                                    // files from an earlier extraction cannot satisfy the searches
                                    // below. A failed delete is ignored, and CreateDirectory then
                                    // makes sure the folder exists.
                                    ctempPath = StateHolder.OutputFolder + StringTable.Decode(258113);
                                    try { Directory.Delete(ctempPath, true); } catch { }
                                    Directory.CreateDirectory(ctempPath);
                                    // The file is saved again before unzipping because the XML
                                    // checks read the file on disk, not the live object model. A
                                    // .pptx file is a zip package of XML parts, which is why
                                    // unzipping exposes them.
                                    presentation.Save();
                                    XmlDocument doc = null;
                                    XmlNode node = null;
                                    ZipArchive zip = new ZipArchive();
                                    // Each step gates the next: unzip, then ImportDirectory, then
                                    // loading a part. A false or null result at any stage leaves
                                    // Tasks[1] and Tasks[2] unchanged.
                                    if (zip.UnZipFile(presentation.FullName, ctempPath, true))
                                    {
                                        if (DynamicCallSites.ImportDirectory(ctempPath))
                                        {
                                            doc = DynamicCallSites.LoadXmlDocument(ctempPath + StringTable.Decode(746851));
                                            if (doc != null)
                                            {
                                                // Tasks[1] passes when the serialized XML of the
                                                // first loaded part contains the decoded marker
                                                // anywhere, as a plain substring.
                                                if (doc.xml.Contains(StringTable.Decode(746894)))
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                                }
                                            }

                                            doc = DynamicCallSites.LoadXmlDocument(ctempPath + StringTable.Decode(746923));
                                            if (doc != null)
                                            {
                                                // The second part is walked down two levels along
                                                // decoded paths. From the second node, nodeList
                                                // collects the matches of one path and node moves on
                                                // to another.
                                                node = doc.selectSingleNode(StringTable.Decode(730956));
                                                if (node != null)
                                                {
                                                    node = node.selectSingleNode(StringTable.Decode(731063));
                                                    if (node != null)
                                                    {
                                                        XmlNodeList nodeList = null;
                                                        nodeList = node.selectNodes(StringTable.Decode(731174));
                                                        node = node.selectSingleNode(StringTable.Decode(731263));
                                                        // It needs more than one node in nodeList, so a
                                                        // single match fails.
                                                        if (node != null && nodeList != null && nodeList.length > 1)
                                                        {
                                                            // This needs the value that GetNodeValue returns for
                                                            // the two decoded arguments to equal the decoded
                                                            // string, and the part's XML must also contain both
                                                            // decoded markers.
                                                            if (DynamicCallSites.GetNodeValue(node, StringTable.Decode(731368), StringTable.Decode(731379)) == StringTable.Decode(99704))
                                                            {
                                                                if (doc.xml.Contains(StringTable.Decode(746894)))
                                                                {
                                                                    if (doc.xml.Contains(StringTable.Decode(746966)))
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
                                catch { }
                            }

                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (var item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
                case 4:
                    {
                        targetData = new Dictionary<string, object[]>();
                        targetData.Add(StringTable.Decode(1986), new object[] { "" });
                        // Positions used below: 0 is the expected slide count 7, 1 is the expected
                        // comment text, and 2 is the expected document property value.
                        targetData.Add(StringTable.Decode(36425), new object[] { 7,
                            StringTable.Decode(746999),
                            StringTable.Decode(747024)
                        });
                        targetData.Add(StringTable.Decode(17179), new object[] { 7,
                            StringTable.Decode(747079),
                            StringTable.Decode(747106)
                        });

                        // isPassTask4 can become true only inside the null check below, so the
                        // later block that uses presentation never runs without a presentation.
                        bool isPassTask4 = false;
                        if (presentation != null)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                // Item 0 is a boxed int, so it is cast back before comparing. The
                                // task passes with exactly seven slides when the second slide is
                                // hidden in the show.
                                if (presentation.Slides.Count == (int)targetData[StateHolder.AccessVersion][0])
                                {
                                    if (presentation.Slides[2].SlideShowTransition.Hidden == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                    }
                                }
                            }
                            catch { }

                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                // Passes when the presentation has no sections and still has the
                                // expected seven slides.
                                if (presentation.SectionProperties.Count == 0)
                                {
                                    if (presentation.Slides.Count == (int)targetData[StateHolder.AccessVersion][0])
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                    }
                                }
                            }
                            catch { }

                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                if (presentation.Slides.Count >= 4)
                                {
                                    // Only the first comment on slide 4 is read. Its trimmed text
                                    // is compared with item 1 ignoring case.
                                    if (presentation.Slides[4].Comments.Count > 0)
                                    {
                                        if (String.Compare(presentation.Slides[4].Comments[1].Text.Trim(), targetData[StateHolder.AccessVersion][1].ToString(), true) == 0)
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                        }
                                    }
                                }
                            }
                            catch { }

                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                // Tasks[3] is set to 0 here, but only the XML check further down
                                // can set it to 1. This step only requires the third shape on
                                // slide 3 to have automatic picture colour before that check runs.
                                if (presentation.Slides.Count >= 3)
                                {
                                    if (presentation.Slides[3].Shapes[3].PictureFormat.ColorType == Microsoft.Office.Core.MsoPictureColorType.msoPictureAutomatic)
                                    {
                                        isPassTask4 = true;
                                    }
                                }
                            }
                            catch { }


                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                // GetDocumentProperty is asked for the property named by the
                                // decoded string, and its value is compared as text ignoring case.
                                // A null result leaves the task at 0.
                                object mixWorkbook = DynamicCallSites.GetDocumentProperty(presentation, StringTable.Decode(27643));
                                if (mixWorkbook != null)
                                {
                                    if (String.Compare(mixWorkbook.ToString(), targetData[StateHolder.AccessVersion][2].ToString(), true) == 0)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                    }
                                }
                            }
                            catch { }
                        }
                        // Uses the same extraction steps as case 3: clear the temporary folder,
                        // save, unzip, import and load the part. Tasks[3] passes when that part
                        // contains the decoded marker.
                        if (isPassTask4)
                        {
                            try
                            {
                                string ctempPath = "";
                                ctempPath = StateHolder.OutputFolder + StringTable.Decode(258113);
                                try { Directory.Delete(ctempPath, true); } catch { }
                                Directory.CreateDirectory(ctempPath);
                                presentation.Save();
                                XmlDocument doc = null;
                                ZipArchive zip = new ZipArchive();
                                if (zip.UnZipFile(presentation.FullName, ctempPath, true))
                                {
                                    if (DynamicCallSites.ImportDirectory(ctempPath))
                                    {
                                        doc = DynamicCallSites.LoadXmlDocument(ctempPath + StringTable.Decode(746851));
                                        if (doc != null)
                                        {
                                            if (doc.xml.Contains(StringTable.Decode(747127)))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }
                        }

                        // Recounting here picks up the Tasks[3] result from the XML step above.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (var item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
                case 5:
                    {
                        targetData = new Dictionary<string, object[]>();
                        targetData.Add(StringTable.Decode(1986), new object[] { "" });
                        // Positions used below: 0 is slide 7, 1 is the expected text, 2 is slide
                        // 4, 3 is a fill colour as an RGB integer, 4 is slide 6, 5 is slide 2, 6
                        // and 7 are SmartArt layout and style names, 8 and 11 are slide 6, 9 and
                        // 10 are text pieces, 12 is the comment text, and 13 is shape index 3.
                        targetData.Add(StringTable.Decode(36425), new object[] { 7,
                            StringTable.Decode(747192),
                            4,
                            15773696,
                            6,
                            2,
                            StringTable.Decode(747223),
                            StringTable.Decode(747252),
                            6,
                            StringTable.Decode(747285),
                            StringTable.Decode(192332),
                            6,
                            StringTable.Decode(747304),
                            3
                        });
                        targetData.Add(StringTable.Decode(17179), new object[] { 7,
                            StringTable.Decode(747349),
                            4,
                            15773696,
                            6,
                            2,
                            StringTable.Decode(747392),
                            StringTable.Decode(747423),
                            6,
                            StringTable.Decode(747466),
                            StringTable.Decode(747495),
                            6,
                            StringTable.Decode(747524),
                            3
                        });
                        if (presentation != null)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                // The Slides indexer takes the boxed array element directly as its
                                // index, so no cast is needed. The first shape's text must equal
                                // item 1 exactly, case included.
                                string firstShapeText = presentation.Slides[targetData[StateHolder.AccessVersion][0]].Shapes[1].TextFrame.TextRange.Text;
                                if (firstShapeText == targetData[StateHolder.AccessVersion][1].ToString())
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                }
                            }
                            catch { }

                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                if (presentation.Slides[targetData[StateHolder.AccessVersion][0]].Layout == Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutBlank)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                }

                            }
                            catch { }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                int isPass = 0;
                                // Shapes are scanned in order until the first group shape, which
                                // ends the scan, so stars after a group are not counted. Exactly
                                // two 24-point stars whose fill RGB equals item 3 pass; one or
                                // three fail.
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape s in presentation.Slides[targetData[StateHolder.AccessVersion][2]].Shapes)
                                {
                                    if (s.Type == Microsoft.Office.Core.MsoShapeType.msoGroup)
                                    {
                                        break;
                                    }
                                    if (s.AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShape24pointStar)
                                    {
                                        if (s.Fill.ForeColor.RGB == (int)targetData[StateHolder.AccessVersion][3])
                                        {
                                            isPass++;
                                        }
                                    }
                                }
                                if (isPass == 2)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                            catch { }

                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                int firstX = 0, secondX = 0, firstY = 0, secondY = 0;
                                // Takes the first two shapes that are pictures or carry the
                                // decoded name and compares their centres. Example: left 100,
                                // width 200, top 50, height 100 gives (200, 100). A second shape
                                // with left 150, width 100, top 75, height 50 also gives (200,
                                // 100), so the task passes.
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape s in presentation.Slides[targetData[StateHolder.AccessVersion][4]].Shapes)
                                {
                                    if (s.Type == Microsoft.Office.Core.MsoShapeType.msoPicture || s.Name == StringTable.Decode(730897))
                                    {
                                        if (firstX == 0)
                                        {
                                            // Centres are truncated to whole points. Example: left
                                            // 100.6 and width 200 give 200. firstX == 0 marks "first
                                            // picture not yet seen".
                                            firstX = (int)(s.Left + (s.Width / 2));
                                            firstY = (int)(s.Top + (s.Height / 2));
                                        }
                                        else
                                        {
                                            secondX = (int)(s.Left + (s.Width / 2));
                                            secondY = (int)(s.Top + (s.Height / 2));
                                            // The scan stops at the second qualifying shape, so
                                            // any later pictures are ignored.
                                            break;
                                        }
                                    }

                                }
                                if (firstX == secondX && firstY == secondY)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                            catch { }

                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                // Only the first SmartArt shape on slide 2 is judged, and the scan
                                // breaks after it either way. Both its layout name and its quick
                                // style name must match.
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape s in presentation.Slides[targetData[StateHolder.AccessVersion][5]].Shapes)
                                {
                                    if (s.HasSmartArt == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (s.SmartArt.Layout.Name == targetData[StateHolder.AccessVersion][6].ToString()
                                            && s.SmartArt.QuickStyle.Name == targetData[StateHolder.AccessVersion][7].ToString())
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                        }
                                        break;
                                    }
                                }
                            }
                            catch { }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                            try
                            {
                                // Any text shape on slide 6 whose text contains both item 9 and
                                // item 10 passes. The two pieces may appear in either order and
                                // need not be next to each other.
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape s in presentation.Slides[targetData[StateHolder.AccessVersion][8]].Shapes)
                                {
                                    if (s.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (s.TextFrame.TextRange.Text.Contains(targetData[StateHolder.AccessVersion][9].ToString()))
                                        {
                                            if (s.TextFrame.TextRange.Text.Contains(targetData[StateHolder.AccessVersion][10].ToString()))
                                            {
                                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            catch { }

                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 0;
                            //批注
                            try
                            {
                                // The first comment on slide 6 must have text equal to item 12.
                                // Its Left must be within 1 point of Shapes[3].Left plus the width
                                // of the shape at item 13, which is also 3, so it must sit at that
                                // shape's right edge. Its Top must be within 1 point of that
                                // shape's top. Example: left 400 and width 200 need a comment Left
                                // between 599 and 601.
                                if (presentation.Slides[targetData[StateHolder.AccessVersion][11]].Comments[1].Text == targetData[StateHolder.AccessVersion][12].ToString())
                                    if (Math.Abs(presentation.Slides[targetData[StateHolder.AccessVersion][11]].Comments[1].Left -
                                        (presentation.Slides[targetData[StateHolder.AccessVersion][11]].Shapes[3].Left +
                                        presentation.Slides[targetData[StateHolder.AccessVersion][11]].Shapes[targetData[StateHolder.AccessVersion][13]].Width)) < 1)
                                        if (Math.Abs(presentation.Slides[targetData[StateHolder.AccessVersion][11]].Shapes[targetData[StateHolder.AccessVersion][13]].Top -
                                         presentation.Slides[targetData[StateHolder.AccessVersion][11]].Comments[1].Top) < 1)
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
                                        }
                            }
                            catch { }
                        }

                        // The total counts all seven tasks, so this project can reach 7.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (var item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
                case 6:
                    {
                        targetData = new Dictionary<string, object[]>();
                        targetData.Add(StringTable.Decode(1986), new object[] { "" });
                        // Positions used below: 0 and 1 are the watermark height 540 and width
                        // 345, 2 is the slide count 7, 3 and 4 are texts, 5 is slide 4, 6 is slide
                        // 2, 7 and 8 are the width and height 500 and 330 whose ratio is wanted,
                        // and 10 and 11 are slide 1 and shape 1.
                        targetData.Add(StringTable.Decode(36425), new object[] { 540, 345, 7,
                            StringTable.Decode(747545),
                            StringTable.Decode(747560),
                            4,
                            2,
                            500d,
                            330d,
                            StringTable.Decode(747575),
                            1,1
                        });
                        targetData.Add(StringTable.Decode(17179), new object[] { 540, 345, 7,
                           StringTable.Decode(747545),
                            StringTable.Decode(747608),
                            4,
                            2,
                            500d,
                            330d,
                            StringTable.Decode(747617),
                            1,
                            1
                        });
                        if (presentation != null)
                        {
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
                            try
                            {
                                // Any watermark-coloured picture on the slide master passes if its
                                // height is 540, its width is 345 and it is centred across the
                                // master. Example: a master width of 720 and a width of 345 need
                                // Left to be exactly 360 - 172.5 = 187.5. All three tests use
                                // exact equality with no tolerance.
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape s in presentation.SlideMaster.Shapes)
                                {
                                    if (s.PictureFormat.ColorType == Office.MsoPictureColorType.msoPictureWatermark)
                                    {
                                        if (s.Height == (int)targetData[StateHolder.AccessVersion][0] &&
                                            s.Width == (int)targetData[StateHolder.AccessVersion][1]
                                            && s.Left == (presentation.SlideMaster.Width / 2f) - (s.Width / 2f))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            catch { }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
                            try
                            {
                                // With exactly seven slides, the first shapes of slides 5 and 6
                                // (the count minus 2 and minus 1) must contain items 3 and 4.
                                if (presentation.Slides.Count == (int)targetData[StateHolder.AccessVersion][2])
                                {
                                    if (presentation.Slides[(int)targetData[StateHolder.AccessVersion][2] - 2].Shapes[1].TextFrame.TextRange.Text.Contains(targetData[StateHolder.AccessVersion][3].ToString()))
                                    {
                                        if (presentation.Slides[(int)targetData[StateHolder.AccessVersion][2] - 1].Shapes[1].TextFrame.TextRange.Text.Contains(targetData[StateHolder.AccessVersion][4].ToString()))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                        }
                                    }
                                }
                            }
                            catch { }
                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
                            try
                            {
                                int isPass = 0;
                                // On slide 4, any text shape with two columns fails the task at
                                // once. Otherwise at least one text shape with a single column is
                                // needed to pass.
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape s in presentation.Slides[targetData[StateHolder.AccessVersion][5]].Shapes)
                                {
                                    if (s.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (s.TextFrame2.Column.Number == 2)
                                        {
                                            isPass = 0;
                                            break;
                                        }
                                    }
                                    if (s.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (s.TextFrame2.Column.Number == 1)
                                        {
                                            isPass++;
                                        }
                                    }
                                }
                                if (isPass > 0)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                }
                            }
                            catch { }

                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
                            try
                            {
                                int isPass = 0;
                                // On slide 2, placeholders that do not hold a picture are skipped.
                                // Every other shape counts when its width-to-height ratio, rounded
                                // to one decimal, equals 500 / 330 rounded, which is 1.5. Example:
                                // 450 by 300 gives 1.5 and counts, while 400 by 300 gives 1.3 and
                                // does not.
                                foreach (Microsoft.Office.Interop.PowerPoint.Shape s in presentation.Slides[targetData[StateHolder.AccessVersion][6]].Shapes)
                                {
                                    if (s.Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
                                    {
                                        if (s.PlaceholderFormat.ContainedType != Microsoft.Office.Core.MsoShapeType.msoPicture)
                                        {
                                            continue;
                                        }
                                    }
                                    if (Math.Round((double)(s.Width / s.Height), 1) == Math.Round((double)targetData[StateHolder.AccessVersion][7] / (double)targetData[StateHolder.AccessVersion][8], 1))
                                    {
                                        isPass++;
                                    }
                                }
                                // Exactly one counted shape passes, so two pictures of the same
                                // ratio fail the task.
                                if (isPass == 1)
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                }
                            }
                            catch { }

                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
                            try
                            {
                                // The second shape of each slide is read in slide order. The first
                                // one that is a chart decides the task: a clustered 3D bar chart
                                // passes, and any other chart type ends the scan at 0.
                                foreach (Slide s in presentation.Slides)
                                {
                                    Microsoft.Office.Interop.PowerPoint.Shape shape = s.Shapes[2];
                                    if (shape.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (shape.Chart.ChartType != Microsoft.Office.Core.XlChartType.xl3DBarClustered)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                            break;
                                        }
                                    }
                                }
                            }
                            catch { }

                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
                            try
                            {
                                // Items 10 and 11 select slide 1 and its first shape. The first
                                // effect in that slide's main animation sequence, which is indexed
                                // from 1, must be the pentagon motion path and must belong to a
                                // shape with the same name.
                                Microsoft.Office.Interop.PowerPoint.Shape shape = presentation.Slides[(int)targetData[StateHolder.AccessVersion][10]].Shapes[(int)targetData[StateHolder.AccessVersion][11]];
                                if (presentation.Slides[(int)targetData[StateHolder.AccessVersion][10]].TimeLine.MainSequence[1].EffectType == Microsoft.Office.Interop.PowerPoint.MsoAnimEffect.msoAnimEffectPathPentagon)
                                {
                                    if (presentation.Slides[(int)targetData[StateHolder.AccessVersion][10]].TimeLine.MainSequence[1].Shape.Name == shape.Name)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                                    }
                                }
                            }
                            catch { }
                        }
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (var item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
                case 7:
                    {
                        targetData = new Dictionary<string, object[]>();
                        targetData.Add(StringTable.Decode(1986), new object[] { "" });
                        // Positions used below: 0 is the closing text, 1 is the custom show name,
                        // 2 is the expected slide IDs, and 3 and 4 are slide titles.
                        targetData.Add(StringTable.Decode(36425), new object[] {
                            StringTable.Decode(328237),
                            StringTable.Decode(286309),
                            new object[]{0,260,264,262},
                            StringTable.Decode(747640),
                            StringTable.Decode(747681)
                        });
                        targetData.Add(StringTable.Decode(17179), new object[] {
                            StringTable.Decode(421622),
                            StringTable.Decode(286309),
                            new object[]{0,264,262,263},
                            StringTable.Decode(323641),
                            StringTable.Decode(747714)
                        });
                        // No task here is set to 0 first; each check only writes a pass, so a
                        // check that fails keeps the grade already stored.
                        if (presentation != null)
                        {
                            // Slide 1 must carry exactly one hyperlink, and its address must
                            // contain the decoded text.
                            if (presentation.Slides[1].Hyperlinks.Count == 1)
                            {
                                if (presentation.Slides[1].Hyperlinks[1].Address.Contains(StringTable.Decode(747749)))
                                {
                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
                                }
                            }

                            // With at least two slides, the first shape on the last slide must
                            // have text equal to item 0 exactly.
                            if (presentation.Slides.Count >= 2)
                            {
                                if (presentation.Slides[presentation.Slides.Count].Shapes.Count > 0 && presentation.Slides[presentation.Slides.Count].Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    if (presentation.Slides[presentation.Slides.Count].Shapes[1].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    {
                                        if (presentation.Slides[presentation.Slides.Count].Shapes[1].TextFrame.TextRange.Text.Equals(targetData[StateHolder.AccessVersion][0].ToString()))
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
                                        }
                                    }
                                }
                            }

                            // There must be exactly one custom show, named item 1 when compared
                            // ignoring case, with 3 slides. Example: for expected IDs {0, 260,
                            // 264, 262} the show must list 260, 264, 262 in that order; 260, 262,
                            // 264 fails because two positions differ.
                            if (presentation.SlideShowSettings.NamedSlideShows.Count == 1)
                            {
                                if (String.Compare(presentation.SlideShowSettings.NamedSlideShows[1].Name, targetData[StateHolder.AccessVersion][1].ToString(), true) == 0)
                                {
                                    if (presentation.SlideShowSettings.NamedSlideShows[1].Count == 3)
                                    {
                                        // SlideIDs (an array that starts at 1) are compared position
                                        // by position with the expected IDs after the padding 0, and
                                        // only as many positions as the show has slides.
                                        Array pdSlideIDS = (Array)(presentation.SlideShowSettings.NamedSlideShows[1].SlideIDs);
                                        int itplj = 0;
                                        for (int i = 0; i < pdSlideIDS.Length; i++)
                                        {
                                            if (pdSlideIDS.GetValue(pdSlideIDS.GetLowerBound(0) + i).Equals(((object[])(targetData[StateHolder.AccessVersion][2]))[i + 1]))
                                            {
                                                itplj++;
                                            }
                                        }
                                        if (itplj == pdSlideIDS.Length)
                                        {
                                            DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
                                        }
                                    }
                                }

                            }

                            // itnumtask6 counts the slides that are shown in the slide show and
                            // use the Crush transition.
                            int itnumtask6 = 0;
                            foreach (Slide s in presentation.Slides)
                            {
                                // Slides are matched by the text of their first shape, compared
                                // ignoring case. A slide titled item 3 passes Tasks[3] if any of
                                // its shapes is a sunburst chart. A slide titled item 4 passes
                                // Tasks[4] if a table's first row is within 2.5 points of 72 tall;
                                // for example, 70 passes and 69 fails.
                                if (s.Shapes.Count > 0 && s.Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue
                                    && s.Shapes[1].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    if (String.Compare(s.Shapes[1].TextFrame.TextRange.Text, targetData[StateHolder.AccessVersion][3].ToString(), true) == 0)
                                    {
                                        foreach (Microsoft.Office.Interop.PowerPoint.Shape s2 in s.Shapes)
                                        {
                                            if (s2.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                                            {
                                                if (s2.Chart.ChartType == Microsoft.Office.Core.XlChartType.xlSunburst)
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                                }
                                            }
                                        }
                                    }
                                    else if (String.Compare(s.Shapes[1].TextFrame.TextRange.Text, targetData[StateHolder.AccessVersion][4].ToString(), true) == 0)
                                    {
                                        foreach (Microsoft.Office.Interop.PowerPoint.Shape s2 in s.Shapes)
                                        {
                                            if (s2.HasTable == Microsoft.Office.Core.MsoTriState.msoTrue)
                                            {
                                                if (Math.Abs(s2.Table.Rows[1].Height - 72) < 2.5)
                                                {
                                                    DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (s.Shapes.Count > 0 && s.Shapes[1].HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    // A slide whose first shape is itself a sunburst chart also
                                    // passes Tasks[3], with no title match needed.
                                    if (s.Shapes[1].Chart.ChartType == Microsoft.Office.Core.XlChartType.xlSunburst)
                                    {
                                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
                                    }
                                }
                                // Every slide reaches this test, whatever its first shape holds.
                                if (s.SlideShowTransition.Hidden == Microsoft.Office.Core.MsoTriState.msoFalse)
                                {
                                    if (s.SlideShowTransition.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectCrush)
                                    {
                                        itnumtask6++;
                                    }
                                }
                            }
                            // Exactly 14 such slides are needed; 13 or 15 fail.
                            if (itnumtask6 == 14)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
                            }

                            // Final is the presentation's mark-as-final flag.
                            if (presentation.Final)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
                            }
                        }
                        // The total counts the seven tasks, and it includes grades left from
                        // earlier runs for checks that did not pass here.
                        DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
                        foreach (var item in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
                        {
                            if (item.Grade > 0)
                            {
                                DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
                            }
                        }
                    }
                    break;
            }
            // The same value is returned whatever grades were written.
            return 0;
        }

    }
}
