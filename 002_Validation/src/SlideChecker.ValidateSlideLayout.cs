/*
 * Grades the first slide of the active PowerPoint presentation and reports the outcome for one
 * check index through ResultReporter. It first empties an extraction folder under
 * StateHolder.OutputFolder. It then tests how shapes 2, 3 and 4 sit relative to each other and
 * whether the text carries shadow or strikethrough formatting. StateHolder.AccessVersion,
 * StateHolder.ChartType and the class's four check flags choose which test runs; in one branch the
 * presentation is saved, PowerPoint is shut down and the saved file is unpacked so its XML can be
 * read instead. A passing -1 becomes 3 before reporting, and only a report that Report accepts
 * makes the method return 1.
 */
using System;
using System.IO;

namespace Validation
{
    partial class SlideChecker
    {
        /// <summary>
        /// Returns 1 only when ResultReporter.Report returns true. It returns 0 without reporting
        /// when no presentation is open, when slide 1 is missing, when the XML read stops early, or
        /// when the presentation is null after shutdown. It reports and still returns 0 when Report
        /// returns false. checkIndex is passed through to Report unchanged.
        /// </summary>
        public static int ValidateSlideLayout(int checkIndex)
        {

            string extractFolder=@"";

            // The path is built by plain concatenation, so any separator has to come from
            // OutputFolder or from the decoded suffix.
            extractFolder=StateHolder.OutputFolder+StringTable.Decode(258113);
            MaintenanceRunner.PrepareFolder(extractFolder);
            
            // Deleting and then recreating the folder leaves it empty for this run's extraction.
            // Failures in either step are swallowed, so a folder that cannot be deleted keeps its
            // earlier content.
            try
            {
                Directory.Delete(extractFolder, true);
            }
            catch
            {
            }

            try
            {
                Directory.CreateDirectory(extractFolder);
            }
            catch
            {
            }

            // During the checks, -1 means pass and 0 means fail or not evaluated; the -1 is turned
            // into 3 further down.
            int result = 0;

            // These three nodes are only filled in the package-reading path, where fontNode is
            // reused for two different lookups under the same child.
            MSXML.DOMDocument xmlDocument = null;
            MSXML.IXMLDOMNode parentNode = null;
            MSXML.IXMLDOMNode fontNode = null;

            // Both an open presentation and a non-null ActivePresentation are needed; otherwise
            // control drops to the final return 0 and nothing is reported.
            if (SlideColorizer.PowerPointApp.Presentations.Count > 0 && SlideColorizer.ActivePresentation!=null )
            {
                if (SlideColorizer.ActivePresentation.Slides.Count >= 1)
                {
                    // With fewer than four shapes every text test is skipped, so result stays 0,
                    // passes through the placement scan and is reported as 0.
                    if (SlideColorizer.ActivePresentation.Slides[1].Shapes.Count >= 4)
                    {
                        if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            // Layout rule: the right edge of shape 4 (Left + Width) must lie
                            // strictly left of shape 3's Left, and the bottom of shape 2 (Top +
                            // Height) strictly above shape 4's Top. For example, Left 50 and Width
                            // 200 end at 250, which passes against a shape 3 Left of 260 but fails
                            // at exactly 250. When the rule fails, result stays 0.
                            if (

                               (SlideColorizer.ActivePresentation.Slides[1].Shapes[4].Left + SlideColorizer.ActivePresentation.Slides[1].Shapes[4].Width < SlideColorizer.ActivePresentation.Slides[1].Shapes[3].Left && SlideColorizer.ActivePresentation.Slides[1].Shapes[2].Top + SlideColorizer.ActivePresentation.Slides[1].Shapes[2].Height < SlideColorizer.ActivePresentation.Slides[1].Shapes[4].Top)
                              )
                            {
                                // With all four flags off, the legacy TextFrame API is used over
                                // the whole text; with any flag on, TextFrame2 is used and only
                                // paragraph 1 is read.
                                if (ShadowCheckEnabled == false && SlideCheckEnabled == false && ShapeCheckEnabled == false && ExportCheckEnabled == false)
                                {
                                    // Result starts at -1, and any word whose Shadow reports
                                    // msoFalse drops it to 0. A pass therefore needs every word to
                                    // report something other than msoFalse, such as msoTrue or a
                                    // mixed state.
                                    result = -1;
                                    for (int i = 1; i <= SlideColorizer.ActivePresentation.Slides[1].Shapes[2].TextFrame.TextRange.Words(-1, -1).Count; i++)
                                    {
                                        if (SlideColorizer.ActivePresentation.Slides[1].Shapes[2].TextFrame.TextRange.Words(i, -1).Font.Shadow == Microsoft.Office.Core.MsoTriState.msoFalse)
                                        {
                                            result = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    result = -1;
                                    // The every-word rule is the same, but it reads
                                    // Font.Shadow.Visible on the words of the first paragraph
                                    // only.
                                    for (int i = 1; i <= SlideColorizer.ActivePresentation.Slides[1].Shapes[2].TextFrame2.TextRange.get_Paragraphs(1, -1).get_Words(-1, -1).Count; i++)
                                    {
                                        if (SlideColorizer.ActivePresentation.Slides[1].Shapes[2].TextFrame2.TextRange.get_Paragraphs(1, -1).get_Words(i, -1).Font.Shadow.Visible == Microsoft.Office.Core.MsoTriState.msoFalse)
                                        {
                                            result = 0;
                                        }
                                    }

                                }

                            }
                        }
                        else if (StateHolder.ChartType == 10001)
                        {
                            if (

                                SlideColorizer.ActivePresentation.Slides[1].Shapes[4].Left + SlideColorizer.ActivePresentation.Slides[1].Shapes[4].Width < SlideColorizer.ActivePresentation.Slides[1].Shapes[3].Left && SlideColorizer.ActivePresentation.Slides[1].Shapes[2].Top + SlideColorizer.ActivePresentation.Slides[1].Shapes[2].Height < SlideColorizer.ActivePresentation.Slides[1].Shapes[4].Top
                              )
                            {
                                // One check covers the whole text range: StrikeThrough reporting
                                // msoFalse fails, while msoTrue or a mixed state passes.
                                result = -1;
                                if (SlideColorizer.ActivePresentation.Slides[1].Shapes[2].TextFrame2.TextRange.Font.StrikeThrough == Microsoft.Office.Core.MsoTriState.msoFalse)
                                {
                                    result = 0;
                                }

                            }
                        }
                        else
                        {
                            // These are the same layout and shadow tests as the AccessVersion
                            // branch, but any exception thrown during them is caught and turned
                            // into a fail of 0.
                            try
                            {
                                if (

                                    SlideColorizer.ActivePresentation.Slides[1].Shapes[4].Left + SlideColorizer.ActivePresentation.Slides[1].Shapes[4].Width < SlideColorizer.ActivePresentation.Slides[1].Shapes[3].Left && SlideColorizer.ActivePresentation.Slides[1].Shapes[2].Top + SlideColorizer.ActivePresentation.Slides[1].Shapes[2].Height < SlideColorizer.ActivePresentation.Slides[1].Shapes[4].Top
                                  )
                                {
                                    if (ShadowCheckEnabled == false && SlideCheckEnabled == false && ShapeCheckEnabled == false && ExportCheckEnabled == false)
                                    {
                                        result = -1;
                                        for (int i = 1; i <= SlideColorizer.ActivePresentation.Slides[1].Shapes[2].TextFrame.TextRange.Words(-1, -1).Count; i++)
                                        {
                                            if (SlideColorizer.ActivePresentation.Slides[1].Shapes[2].TextFrame.TextRange.Words(i, -1).Font.Shadow == Microsoft.Office.Core.MsoTriState.msoFalse)
                                            {
                                                result = 0;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        result = -1;
                                        for (int i = 1; i <= SlideColorizer.ActivePresentation.Slides[1].Shapes[2].TextFrame2.TextRange.get_Paragraphs(1, -1).get_Words(-1, -1).Count; i++)
                                        {
                                            if (SlideColorizer.ActivePresentation.Slides[1].Shapes[2].TextFrame2.TextRange.get_Paragraphs(1, -1).get_Words(i, -1).Font.Shadow.Visible == Microsoft.Office.Core.MsoTriState.msoFalse)
                                            {
                                                result = 0;
                                            }
                                        }

                                    }
                                }
                            }
                            catch
                            {
                                result = 0;
                            }

                            // Only a failed or unevaluated result gets the second test below; a -1
                            // pass from the block above goes straight to the conversion to 3.
                            if (result == 0)
                            {
                                try
                                {

                                    // When any flag is set, the check reads the saved file's XML
                                    // instead of the live text. Otherwise it reads a named shape
                                    // through the still-running application.
                                    if (ShadowCheckEnabled == true || SlideCheckEnabled == true || ShapeCheckEnabled == true || ExportCheckEnabled == true)
                                    {
                                        result = 0;
                                        // Save has to come before Close so that the file on disk
                                        // holds the current state. FullName is read before Close
                                        // because the presentation object is released right after.
                                        SlideColorizer.ActivePresentation.Save();
                                        string presentationPath = SlideColorizer.ActivePresentation.FullName;
                                        SlideColorizer.ActivePresentation.Close();
                                        SlideColorizer.PowerPointApp.Quit();
                                        SlideColorizer.ActivePresentation = null;
                                        // A one-second pause and MemoryCleaner.Refresh run between
                                        // quitting PowerPoint and unpacking the file it just
                                        // wrote.
                                        System.Threading.Thread.Sleep(1000);
                                        MemoryCleaner.Refresh();
                                        // Once PowerPoint has quit, ActivePresentation is null, so
                                        // every exit from this branch must leave result at 0.
                                        // The placement scan sees the null presentation and
                                        // returns 0 without reporting.
                                        if (DynamicCallSites.ExtractPackage(presentationPath, extractFolder) == true && DynamicCallSites.Batch.Status == 1)
                                        {
                                            // Runs only if extraction returned true and
                                            // Batch.Status is 1; otherwise result stays 0. A
                                            // failed load or a missing parent node returns 0 at
                                            // once and skips the report.
                                            xmlDocument = DynamicCallSites.LoadXmlDocument(extractFolder + StringTable.Decode(1153960));
                                            if (xmlDocument == null)
                                            {
                                                return 0;
                                            }
                                            parentNode = xmlDocument.selectSingleNode(StringTable.Decode(1162170));
                                            if (parentNode == null)
                                            {
                                                return 0;
                                            }
                                            else
                                            {
                                                // Result is reset to 0 for each child, so only the
                                                // child that reaches the decision below affects the
                                                // outcome.
                                                for (int i = 0; i <= (parentNode.childNodes.length - 1); i++)
                                                {
                                                    result = 0;
                                                    // Only children whose name matches (StrComp with
                                                    // mode 1) are examined; the others leave result at 0
                                                    // and the loop moves on.
                                                    if (MaintenanceRunner.StrComp(parentNode.childNodes.get_item(i).nodeName, StringTable.Decode(1162213), 1) == 0)
                                                    {
                                                        fontNode = null;
                                                        fontNode = parentNode.childNodes.get_item(i).selectSingleNode(StringTable.Decode(1162222));
                                                        if (fontNode != null)
                                                        {
                                                            // Looks for an attribute whose name matches and
                                                            // whose value contains the same decoded text that is
                                                            // later used as a shape name. The first such
                                                            // attribute sets -1 and stops the attribute scan.
                                                            for (int j = 0; j <= (fontNode.attributes.length - 1); j++)
                                                            {
                                                                if (MaintenanceRunner.StrComp(fontNode.attributes.get_item(j).nodeName, StringTable.Decode(369209), 1) == 0)
                                                                {
                                                                    if (fontNode.attributes.get_item(j).nodeValue.ToString().Contains(StringTable.Decode(1162255)) == true)
                                                                    {
                                                                        result = -1;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            if (result == -1)
                                                            {
                                                                fontNode = null;
                                                                // A second node under the same child is checked.
                                                                // Every child element with a matching name must
                                                                // contain a given sub-node, and the first one that
                                                                // lacks it drops the result back to 0. If that
                                                                // second node is absent, the -1 stands.
                                                                fontNode = parentNode.childNodes.get_item(i).selectSingleNode(StringTable.Decode(1162274));
                                                                if (fontNode != null)
                                                                {
                                                                    for (int j = 0; j <= (fontNode.childNodes.length - 1); j++)
                                                                    {
                                                                        if (MaintenanceRunner.StrComp(fontNode.childNodes.get_item(j).nodeName, StringTable.Decode(321653), 1) == 0)
                                                                        {
                                                                            if (fontNode.childNodes.get_item(j).selectSingleNode(StringTable.Decode(1162299)) == null)
                                                                            {
                                                                                result = 0;
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                // The first child whose attribute matched decides
                                                                // everything: a pass breaks out of the loop with -1,
                                                                // and a fail returns 0 immediately without
                                                                // reporting.
                                                                if (result != 0)
                                                                {
                                                                    break;
                                                                }
                                                                else {
                                                                    return 0;
                                                                }

                                                            }
                                                        }
                                                    }
                                                }

                                            }

                                        }
                                    }
                                    else
                                    {
                                        // PowerPoint is still running here, so the shape is looked
                                        // up by name and the legacy every-word shadow rule is
                                        // applied to it.
                                        result = -1;
                                        for (int i = 1; i <= SlideColorizer.ActivePresentation.Slides[1].Shapes[StringTable.Decode(1162255)].TextFrame.TextRange.Words(-1, -1).Count; i++)
                                        {
                                            if (SlideColorizer.ActivePresentation.Slides[1].Shapes[StringTable.Decode(1162255)].TextFrame.TextRange.Words(i, -1).Font.Shadow == Microsoft.Office.Core.MsoTriState.msoFalse)
                                            {
                                                result = 0;
                                            }
                                        }

                                    }
                                }
                                catch
                                {
                                    // Any exception in this block, including a failed lookup by
                                    // shape name or a failure during save or shutdown, leaves the
                                    // result at 0.
                                    result = 0;
                                }
                            }
                        }
                    }

                    
                    // Adding 1 four times takes -1 to 3, so a pass is reported as 3.
                    if (result == -1)
                    {
                        result = result + 1;
                        result = result + 1;
                        result = result + 1;
                        result = result + 1;
                    }

                    else if (result == 0)
                    {
                        // Null here means the shutdown path ran, and the method returns 0 without
                        // reporting.
                        if (SlideColorizer.ActivePresentation == null) return 0;
                        // The scan ends at the first shape not skipped by name. If that shape is
                        // an auto shape, picture, linked picture or media object, its bounds are
                        // compared before the break; any other type ends the scan at once. Result
                        // is already 0 in this branch, and every assignment in the loop sets 0
                        // again.
                        for (int i = 1; i <= SlideColorizer.ActivePresentation.Slides[1].Shapes.Count; i++)
                        {
                            if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Name.ToString() == StringTable.Decode(1025394)) continue;
                            if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Name.ToString() == StringTable.Decode(1162255)) continue;
                            if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Name.ToString() == StringTable.Decode(1162394)) continue;
                            if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape || SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Type == Microsoft.Office.Core.MsoShapeType.msoPicture || SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Type == Microsoft.Office.Core.MsoShapeType.msoLinkedPicture || SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Type == Microsoft.Office.Core.MsoShapeType.msoMedia)
                            {
                                // Example: on a slide 540 high, a shape with Top 500 and Height 60
                                // reaches 560 and exceeds it. The next lines compare the shape's
                                // right edge with the slide width, its top with the bottom of one
                                // named shape, and its right edge with the Left of another named
                                // shape.
                                if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Top + SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Height > SlideColorizer.ActivePresentation.PageSetup.SlideHeight) result = 0;
                                if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Left + SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Width > SlideColorizer.ActivePresentation.PageSetup.SlideWidth) result = 0;
                                if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Top < (SlideColorizer.ActivePresentation.Slides[1].Shapes[StringTable.Decode(1162255)].Top + SlideColorizer.ActivePresentation.Slides[1].Shapes[StringTable.Decode(1162255)].Height)) result = 0;
                                if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Left + SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Width > (SlideColorizer.ActivePresentation.Slides[1].Shapes[StringTable.Decode(1162394)].Left)) result = 0;
                                break;
                            }
                            result = 0;
                            break;
                        }

                    }

                    // The third argument is three times the result as text: 3 gives "9" and 0
                    // gives "0".
                    if (ResultReporter.Report(checkIndex, result, (result + result + result).ToString().Trim()) == true)
                    {
                        return 1;
                    }

                }
            }
            // Reached when no presentation or no slide was available, or when Report returned
            // false.
            return 0;
        }
    }
}
