/*
 * Grades an organization chart on the first slide of the open PowerPoint presentation and reports
 * a pass for the given question number. It first resets a working folder under the shared output
 * folder. Depending on the version values held in StateHolder, it then inspects the chart through
 * the PowerPoint object model: a four-node tree of one root and three leaves whose texts must
 * contain or equal decoded strings. If that pass does not report success and any of four check
 * flags is set, the presentation is saved and closed, PowerPoint is quit, and the saved file is
 * unpacked into the working folder so its XML can be scored with bit weights.
 * ResultReporter.Report decides each final pass; the method returns 1 only after Report returns
 * true, and 0 otherwise.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.IO;
using System.Threading;
using System.IO.Pipes;
using System.Runtime.Serialization.Json;

using System.Linq;
using ADODB;

using MessageBox = System.Windows.MessageBox;

using System.Security.AccessControl;
using Microsoft.Office.Core;

namespace Validation
{
    internal partial class SlideChecker
    {
        /// <summary>
        /// Returns 1 only right after a ResultReporter.Report call returns true. Any failed check,
        /// swallowed exception or false report ends at the final return of 0. The application and
        /// presentation are read from SlideColorizer statics, so a presentation must already be
        /// open there.
        /// </summary>
        public static int ValidateOrgChartThreeChildren(int questionNumber)
        {
            string outputPath = "";

            // The working folder is the shared output folder plus a decoded suffix. The file check
            // near the end unpacks the saved presentation into it.
            outputPath = StateHolder.OutputFolder + StringTable.Decode(258113);


            // PrepareFolder runs first. The recursive delete and re-create that follow leave an
            // empty folder, so files from an earlier extraction cannot be scored again.
            MaintenanceRunner.PrepareFolder(outputPath);

            // Both folder steps swallow every exception. A folder that does not exist yet makes
            // Directory.Delete throw, and the method carries on to create it.
            try
            {
                Directory.Delete(outputPath, true);
            }
            catch
            {

            }
            try
            {
                Directory.CreateDirectory(outputPath);
            }
            catch
            {

            }


            // nodeIndex walks the three child nodes. matchCount is first a tally of text hits and
            // is then reused as the score of 1 passed to Report.
            int nodeIndex;
            int matchCount;


            // With no open presentation, or a null SlideColorizer.Presentation, every check below
            // is skipped and 0 is returned.
            if (SlideColorizer.PowerPointApp.Presentations.Count > 0)
            {
                if (SlideColorizer.Presentation != null)
                {
                    // At most one of the two diagram branches runs. The first runs when
                    // AccessVersion equals a decoded value; the second runs when the first two
                    // characters of VersionString equal either of two decoded values. When neither
                    // holds, no diagram check runs, but the package check further down still can.
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // PlaceholderFormat throws if the shape is not a placeholder, so the shape
                        // count and the shape Type are tested before it is read.
                        if (SlideColorizer.Presentation.Slides[1].Shapes.Count >= 2 && SlideColorizer.Presentation.Slides[1].Shapes[2].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder && SlideColorizer.Presentation.Slides[1].Shapes[2].PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderOrgChart)
                        {
                            if (SlideColorizer.Presentation.Slides[1].Shapes[2].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
                            {
                                // Diagram is read only once HasDiagram is msoTrue, so a
                                // placeholder without a diagram stops here.
                                if (SlideColorizer.Presentation.Slides[1].Shapes[2].HasDiagram == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    if (SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Type == Microsoft.Office.Core.MsoDiagramType.msoDiagramOrgChart)
                                    {
                                        // Together with the child counts below, this forces one
                                        // shape. With four nodes, three children on node 1 and
                                        // none on nodes 2 to 4, node 1 must be the root, because
                                        // its three children can only be the other three nodes,
                                        // which are then leaves.
                                        if (SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Nodes.Count == 4)
                                        {
                                            // The root text is lower-cased and has a decoded
                                            // fragment removed, and then it only needs to contain
                                            // a decoded string. Extra text around that string
                                            // still passes.
                                            if (SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Nodes[1].TextShape.TextFrame.TextRange.Text.ToLower().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1171046)))
                                            {
                                                if (SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Nodes[1].Children.Count == 3)
                                                {
                                                    if (SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Nodes[2].Children.Count == 0)
                                                    {
                                                        if (SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Nodes[3].Children.Count == 0)
                                                        {
                                                            if (SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Nodes[4].Children.Count == 0)
                                                            {
                                                                matchCount = 0;
                                                                // Each leaf is tested against three decoded strings,
                                                                // and each hit adds 1, so the total ranges from 0 to
                                                                // 9. The required total of 3 is reached when each
                                                                // leaf holds one string. It is also reached when one
                                                                // leaf holds all three and the other two hold none,
                                                                // because the tests do not tie a string to a node.
                                                                for (nodeIndex = 2; nodeIndex <= 4; nodeIndex++)
                                                                {
                                                                    if (SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Nodes[nodeIndex].TextShape.TextFrame.TextRange.Text.ToLower().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1171085)))
                                                                    {
                                                                        matchCount++;
                                                                    }

                                                                    if (SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Nodes[nodeIndex].TextShape.TextFrame.TextRange.Text.ToLower().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1171124)))
                                                                    {
                                                                        matchCount++;
                                                                    }

                                                                    if (SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Nodes[nodeIndex].TextShape.TextFrame.TextRange.Text.ToLower().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1171155)))
                                                                    {
                                                                        matchCount++;
                                                                    }
                                                                }


                                                                // The try covers the neighbour lookups and Report.
                                                                // If either throws, the catch drops the error and
                                                                // control moves on to the package check below
                                                                // instead of returning.
                                                                try
                                                                {
                                                                    if (matchCount == 3)
                                                                    {
                                                                        // Nodes[2] and Nodes[3] are asked for their next
                                                                        // sibling, and Nodes[4] and Nodes[3] for their
                                                                        // previous one, and each neighbour's text is read. A
                                                                        // throw from any of these lookups sends control to
                                                                        // the catch, and no report is made.
                                                                        var secondNext = SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Nodes[2].NextNode().TextShape.TextFrame.TextRange.Text;

                                                                        var thirdNext = SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Nodes[3].NextNode().TextShape.TextFrame.TextRange.Text;


                                                                        var fourthPrev = SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Nodes[4].PrevNode().TextShape.TextFrame.TextRange.Text;

                                                                        var thirdPrev = SlideColorizer.Presentation.Slides[1].Shapes[2].Diagram.Nodes[3].PrevNode().TextShape.TextFrame.TextRange.Text;

                                                                        // The score passed is 1, and the last argument is
                                                                        // the sum of five copies, 1+1+1+1+1 = 5, turned into
                                                                        // the string "5"; Trim leaves it unchanged. If
                                                                        // Report returns false, the method does not return
                                                                        // and falls through to the package check.
                                                                        matchCount = 1;
                                                                        if (ResultReporter.Report(questionNumber, matchCount, (matchCount + matchCount + matchCount + matchCount + matchCount).ToString().Trim()))
                                                                            return 1;
                                                                    }
                                                                }
                                                                catch
                                                                {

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
                    else if (MaintenanceRunner.Left(StateHolder.VersionString, 2) == StringTable.Decode(282810) || MaintenanceRunner.Left(StateHolder.VersionString, 2) == StringTable.Decode(324894))
                    {
                        // Same checks as the other branch, but on shape 1. Here texts must match
                        // exactly after lower-casing and removing the decoded fragment, and each
                        // expected text is two lines joined by "\r", PowerPoint's paragraph end (a
                        // line break "\v" is taken as one).
                        if (SlideColorizer.Presentation.Slides[1].Shapes[1].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder && SlideColorizer.Presentation.Slides[1].Shapes[1].PlaceholderFormat.Type == Microsoft.Office.Interop.PowerPoint.PpPlaceholderType.ppPlaceholderOrgChart)
                        {
                            if (SlideColorizer.Presentation.Slides[1].Shapes[1].Type == Microsoft.Office.Core.MsoShapeType.msoPlaceholder)
                            {
                                if (SlideColorizer.Presentation.Slides[1].Shapes[1].HasDiagram == Microsoft.Office.Core.MsoTriState.msoTrue)
                                {
                                    if (SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Type == Microsoft.Office.Core.MsoDiagramType.msoDiagramOrgChart)
                                    {
                                        if (SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes.Count == 4)
                                        {
                                            // "\v" in the node text is mapped to "\r" before the
                                            // fragment is removed. The result is then compared
                                            // with two accepted root texts, each built from two
                                            // decoded lines. Both sides are lower-cased, so case
                                            // differences on either side do not matter.
                                            if (MaintenanceRunner.Replace(SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[1].TextShape.TextFrame.TextRange.Text.ToString().ToLower().Replace("\v", "\r"), StringTable.Decode(20656), "", 1, -1, 1) == (StringTable.Decode(1170860) + "\r" + StringTable.Decode(1170899)).ToLower()
                                                || MaintenanceRunner.Replace(SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[1].TextShape.TextFrame.TextRange.Text.ToString().ToLower().Replace("\v", "\r"), StringTable.Decode(20656), "", 1, -1, 1) == (StringTable.Decode(1171186) + "\r" + StringTable.Decode(1170916)).ToLower())

                                            {
                                                if (SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[1].Children.Count == 3)
                                                {
                                                    if (SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[2].Children.Count == 0)
                                                    {
                                                        if (SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[3].Children.Count == 0)
                                                        {
                                                            if (SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[4].Children.Count == 0)
                                                            {
                                                                matchCount = 0;
                                                                // Each leaf is compared against three groups of
                                                                // accepted two-line texts and adds 1 for each group
                                                                // it equals. A total of 3 is required below, as when
                                                                // each leaf equals a text from a different group.
                                                                for (nodeIndex = 2; nodeIndex <= 4; nodeIndex++)
                                                                {
                                                                    if (MaintenanceRunner.Replace(SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[nodeIndex].TextShape.TextFrame.TextRange.Text.ToString().ToLower().Replace("\v", "\r"), StringTable.Decode(20656), "", 1, -1, 1) == (StringTable.Decode(1171225) + "\r" + StringTable.Decode(1171266)).ToLower()
                                                                        || MaintenanceRunner.Replace(SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[nodeIndex].TextShape.TextFrame.TextRange.Text.ToString().ToLower().Replace("\v", "\r"), StringTable.Decode(20656), "", 1, -1, 1) == (StringTable.Decode(1171313) + "\r" + StringTable.Decode(1171352)).ToLower())
                                                                    {
                                                                        matchCount++;
                                                                    }

                                                                    // The two alternatives in this group use the same
                                                                    // decoded second line and differ only in the first.
                                                                    if (MaintenanceRunner.Replace(SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[nodeIndex].TextShape.TextFrame.TextRange.Text.ToString().ToLower().Replace("\v", "\r"), StringTable.Decode(20656), "", 1, -1, 1) == (StringTable.Decode(1171397) + "\r" + StringTable.Decode(1171428)).ToLower()
                                                                        || MaintenanceRunner.Replace(SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[nodeIndex].TextShape.TextFrame.TextRange.Text.ToString().ToLower().Replace("\v", "\r"), StringTable.Decode(20656), "", 1, -1, 1) == (StringTable.Decode(1171433) + "\r" + StringTable.Decode(1171428)).ToLower())
                                                                    {
                                                                        matchCount++;
                                                                    }

                                                                    // These three nested inequality tests with continue
                                                                    // amount to one more group of three accepted texts.
                                                                    // continue skips the increment after them only when
                                                                    // the text differs from all three, and a match with
                                                                    // any one of them reaches matchCount++.
                                                                    if (MaintenanceRunner.Replace(SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[nodeIndex].TextShape.TextFrame.TextRange.Text.ToString().ToLower().Replace("\v", "\r"), StringTable.Decode(20656), "", 1, -1, 1) != (StringTable.Decode(1171464) + "\r" + StringTable.Decode(1171495)).ToLower())
                                                                    {
                                                                        if (MaintenanceRunner.Replace(SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[nodeIndex].TextShape.TextFrame.TextRange.Text.ToString().ToLower().Replace("\v", "\r"), StringTable.Decode(20656), "", 1, -1, 1) != (StringTable.Decode(1171528) + "\r" + StringTable.Decode(1171559)).ToLower())
                                                                        {
                                                                            if (MaintenanceRunner.Replace(SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[nodeIndex].TextShape.TextFrame.TextRange.Text.ToString().ToLower().Replace("\v", "\r"), StringTable.Decode(20656), "", 1, -1, 1) != (StringTable.Decode(1171528) + "\r" + StringTable.Decode(1171584)).ToLower())
                                                                            {
                                                                                continue;
                                                                            }
                                                                        }
                                                                    }
                                                                    matchCount++;
                                                                }


                                                                // As in the first branch, the neighbour lookups run
                                                                // inside the try, and either a throw or a false
                                                                // Report leads on to the package check.
                                                                try
                                                                {
                                                                    if (matchCount == 3)
                                                                    {
                                                                        var secondNext = SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[2].NextNode().TextShape.TextFrame.TextRange.Text;

                                                                        var thirdNext = SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[3].NextNode().TextShape.TextFrame.TextRange.Text;
                                                                        var fourthPrev = SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[4].PrevNode().TextShape.TextFrame.TextRange.Text;



                                                                        var rst = SlideColorizer.Presentation.Slides[1].Shapes[1].Diagram.Nodes[3].PrevNode().TextShape.TextFrame.TextRange.Text;



                                                                        matchCount = 1;
                                                                        if (ResultReporter.Report(questionNumber, matchCount, (matchCount + matchCount + matchCount + matchCount + matchCount).ToString().Trim()))
                                                                            return 1;
                                                                    }
                                                                }
                                                                catch
                                                                {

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
                    


                    // This is reached whenever the diagram branches did not return 1, including
                    // when neither version branch ran. Any one of the four flags is enough to
                    // switch to checking the saved file.
                    if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                    {
                        // The order is save, read the path, close, then quit. FullName is taken
                        // while the presentation is still open. From here on,
                        // SlideColorizer.Presentation and PowerPointApp refer to a closed
                        // presentation and an exited application, and nothing later in this method
                        // uses them.
                        SlideColorizer.Presentation.Save();
                        var ucId = SlideColorizer.Presentation.FullName;
                        SlideColorizer.Presentation.Close();
                        SlideColorizer.PowerPointApp.Quit();
                        // The one-second pause and MemoryCleaner.Refresh come between quitting
                        // PowerPoint and reading the saved file from disk.
                        System.Threading.Thread.Sleep(1000);


                        MemoryCleaner.Refresh();



                        // The && short-circuits, so Batch.Entries is read only after
                        // ExtractPackage succeeds. The entry list and its Files list are both
                        // indexed from 1. Only the first file of the first entry is examined, and
                        // only when that entry's Kind is 1.
                        if (DynamicCallSites.ExtractPackage(ucId, outputPath) && DynamicCallSites.Batch.Entries[1].Kind == 1)
                        { 

                            // The file path joins the working folder, a decoded sub-path and the
                            // file name. A null from LoadXmlDocument ends the method with 0 at
                            // once, skipping TryLoad.
                            if (DynamicCallSites.LoadXmlDocument(outputPath + StringTable.Decode(1170960) + DynamicCallSites.Batch.Entries[1].Files[1].Name) == null)
                            {
                                return 0;
                            }
                            if (DynamicCallSites.TryLoad(outputPath + StringTable.Decode(1170960) + DynamicCallSites.Batch.Entries[1].Files[1].Name))
                            {


                                // Each condition adds a distinct power of two. The parent text
                                // adds 2 and exactly three children add 4. Each child adds 8, 16
                                // or 32 depending on which decoded string it contains first, and
                                // the else-if order lets a child score only once.
                                matchCount = 0;
                                if (DynamicCallSites.Error.Child.Text.Contains(StringTable.Decode(416198)))
                                    matchCount += 2;
                                if (DynamicCallSites.Error.Child.Child.Count == 3)
                                    matchCount += 4;
                                for (var n = 1; n <= 3; n++)
                                {
                                    // Index is assigned n before Text is read on each pass, so
                                    // each pass reads the text for child n.
                                    DynamicCallSites.Error.Child.Child.Index = n;
                                    if (DynamicCallSites.Error.Child.Child.Text.Contains(StringTable.Decode(405773)))
                                    { matchCount += 8; }
                                    else if (DynamicCallSites.Error.Child.Child.Text.Contains(StringTable.Decode(147197)))
                                    { matchCount += 16; }
                                    else if (DynamicCallSites.Error.Child.Child.Text.Contains(StringTable.Decode(1171613)))
                                    {
                                        matchCount += 32;
                                    }
                                }



                                // A total of 62 is reachable only one way. The loop adds multiples
                                // of 8, so the remaining 6 must come from both the 2 and the 4.
                                // The loop must then give 56, which only 8+16+32 can make from
                                // three values in {0, 8, 16, 32}, meaning each child matched a
                                // different string.
                                if (matchCount == 62)
                                { 

                                    // As in the diagram branches, Report receives a score of 1 and
                                    // the string "5", and a false result falls through to return
                                    // 0.
                                    matchCount = 1;
                                    if (ResultReporter.Report(questionNumber, matchCount, (matchCount + matchCount + matchCount + matchCount + matchCount).ToString().Trim()))
                                    {
                                        return 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Every path that does not return 1 ends here, including false Report results and
            // exceptions swallowed by the catch blocks.
            return 0;
        }


    }
}
