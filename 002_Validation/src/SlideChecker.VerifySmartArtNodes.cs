/*
 * Grades SmartArt tasks in the open PowerPoint presentation and passes a numeric score to
 * ResultReporter.Report. Each method first prepares an empty working folder under
 * StateHolder.OutputFolder. It then scores in one of two ways. One way reads the live SmartArt
 * objects through PowerPoint interop. The other saves and closes the presentation, quits
 * PowerPoint, extracts the saved file into the working folder, loads one extracted part through
 * DynamicCallSites and walks its Error.Child tree. StateHolder.AccessVersion and the
 * SlideCheckEnabled, ShapeCheckEnabled and ExportCheckEnabled flags choose the way. The package
 * way ends the PowerPoint session, so after it runs, a later check has no open presentation to
 * read.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using System.IO;

namespace Validation
{
    partial class SlideChecker
    {
        /// <summary>
        /// Scores the four-child SmartArt task. The result is 0, 1, 2, 4 or 5, and it is reported
        /// only when a presentation is open. Returns 1 when Report returns true, otherwise 0.
        /// </summary>
        public static int VerifySmartArtFourNodes(int taskId)
        {
            string root = "";
            // The working folder is the shared output folder plus a fixed suffix, so both methods
            // in this file extract into the same place.
            root = StateHolder.OutputFolder + StringTable.Decode(258113);
            // PrepareFolder runs before the delete-and-recreate pair, and errors from that pair
            // are swallowed, so a missing or locked folder does not stop the check. A successful
            // delete leaves an empty folder for the later extraction.
            MaintenanceRunner.PrepareFolder(root);
            try { System.IO.Directory.Delete(root, true); }
            catch { }
            try { System.IO.Directory.CreateDirectory(root); }
            catch { }
            // score and i are shared by every branch below. When no branch assigns score, 0 is
            // what gets reported.
            int score = 0;
            int i = 0;




            // With no open presentation, or no FirstPresentation, the method returns 0 without
            // calling Report at all.
            if (SlideColorizer.PowerPointApp.Presentations.Count > 0)
            {
                if (SlideColorizer.FirstPresentation != null)
                {
                    // The AccessVersion match picks between a live-object check and a
                    // saved-package check. The inner flags can still route to the package check.
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        if (SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                        {
                            // Interop collections are 1-based, so this reads the first top-level
                            // node of the second shape on slide 1. The text must equal the
                            // expected string exactly, with no trimming or case folding.
                            if (SlideColorizer.FirstPresentation.Slides[1].Shapes[2].SmartArt.Nodes[1].TextFrame2.TextRange.Text == StringTable.Decode(651369))
                            {

                                // One point for exactly four children, then one more for each
                                // child of the default node type. All four default gives 5; one
                                // child of another type gives 4.
                                if (SlideColorizer.FirstPresentation.Slides[1].Shapes[2].SmartArt.Nodes[1].Nodes.Count == 4)
                                {
                                    score += 1;
                                    for (i = 1; i <= 4; i++)
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[1].Shapes[2].SmartArt.Nodes[1].Nodes[i].Type == Microsoft.Office.Core.MsoSmartArtNodeType.msoSmartArtNodeTypeDefault)
                                        {
                                            score = score + 1;
                                        }
                                    }

                                }

                                // A full 5 is collapsed to 2, the same top value the package check
                                // below can reach. Partial scores (1 to 4) pass through unchanged.
                                if (score == 5)
                                {
                                    score = 2;
                                }
                            }

                        }
                        else
                        {
                            // FullName is read after Save and before Close, because the path is
                            // needed for extraction once the document is closed. Quitting
                            // PowerPoint and sleeping one second give the process time to release
                            // the file before it is unpacked.
                            SlideColorizer.FirstPresentation.Save();
                            string fullName = SlideColorizer.FirstPresentation.FullName;
                            SlideColorizer.FirstPresentation.Close();
                            SlideColorizer.PowerPointApp.Quit();
                            SlideColorizer.FirstPresentation = null;
                            SlideColorizer.FirstPresentation = null;
                            System.Threading.Thread.Sleep(1000);
                            MemoryCleaner.Refresh();

                            // ExtractPackage unpacks the saved presentation into root.
                            // Batch.Entries[1] must have Kind 1, and its first file is loaded from
                            // a fixed subfolder. If any of these steps fails, score keeps its
                            // earlier value of 0.
                            if (DynamicCallSites.ExtractPackage(fullName, root))
                            {
                                if (DynamicCallSites.Batch.Entries[1].Kind == 1)
                                {
                                    if (DynamicCallSites.TryLoad(root + StringTable.Decode(1170960) + DynamicCallSites.Batch.Entries[1].Files[1].Name))
                                    {
                                        // Reset here so the package score is independent of
                                        // anything set earlier. Error.Index = 1 selects the first
                                        // element before Error.Child is read.
                                        score = 0;
                                        DynamicCallSites.Error.Index = 1;
                                        // A fixed substring is stripped from the root text before
                                        // the match, so text that differs only by that substring
                                        // still counts.
                                        if (DynamicCallSites.Error.Child.Text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(660793)))
                                        {
                                            score = score + 1;
                                            if (DynamicCallSites.Error.Child.Child.Count == 4)
                                            {
                                                score = score + 1;
                                                i = 1;
                                                // Each child is selected by setting Index before its
                                                // IsAssistant flag is read. The first assistant
                                                // child zeroes the whole score and ends the loop, so
                                                // a valid result is 0, 1 or 2.
                                                while (i <= DynamicCallSites.Error.Child.Child.Count)
                                                {
                                                    DynamicCallSites.Error.Child.Child.Index = i;
                                                    if (DynamicCallSites.Error.Child.Child.IsAssistant)
                                                    {
                                                        score = 0; break;
                                                    }
                                                    i = i + 1;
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
                        // Same shutdown and extraction as above. This runs when AccessVersion does
                        // not match, regardless of the check flags.
                        SlideColorizer.FirstPresentation.Save();
                        string fullName = SlideColorizer.FirstPresentation.FullName;
                        SlideColorizer.FirstPresentation.Close();
                        SlideColorizer.PowerPointApp.Quit();
                        SlideColorizer.FirstPresentation = null;
                        SlideColorizer.FirstPresentation = null;
                        System.Threading.Thread.Sleep(1000);
                        MemoryCleaner.Refresh();
                        if (DynamicCallSites.ExtractPackage(fullName, root))
                        {
                            if (DynamicCallSites.Batch.Entries[1].Kind == 1)
                            {
                                if (DynamicCallSites.TryLoad(root + StringTable.Decode(1170960) + DynamicCallSites.Batch.Entries[1].Files[1].Name))
                                {
                                    score = 0;
                                    DynamicCallSites.Error.Index = 1;
                                    // && binds tighter than ||, so this passes on the first string
                                    // alone, or on the second and third strings together. No
                                    // substring is stripped first on this branch.
                                    if (DynamicCallSites.Error.Child.Text.Contains(StringTable.Decode(416198)) || DynamicCallSites.Error.Child.Text.Contains(StringTable.Decode(425885)) && DynamicCallSites.Error.Child.Text.Contains(StringTable.Decode(178411)))
                                    {
                                        score = score + 1;
                                        if (DynamicCallSites.Error.Child.Child.Count == 4)
                                        {
                                            score = score + 1;
                                            i = 1;
                                            while (i <= DynamicCallSites.Error.Child.Child.Count)
                                            {
                                                DynamicCallSites.Error.Child.Child.Index = i;
                                                if (DynamicCallSites.Error.Child.Child.IsAssistant)
                                                {
                                                    score = 0; break;
                                                }
                                                i = i + 1;
                                            }
                                        }

                                    }


                                }
                            }
                        }
                    }

                    // The string argument is score summed sixteen times, so a score of 2 is
                    // reported with "32". Only a true result from Report turns into a return of 1.
                    if (ResultReporter.Report(taskId, score, (score + score + score + score + score + score + score + score + score + score + score + score + score + score + score + score).ToString().Trim()) == true)
                        return 1;
                }
            }
            return 0;
        }






        /// <summary>
        /// Scores the three-child SmartArt task. It reads the first shape on slide 1 rather than
        /// the second, and it awards different points for each child's text.
        /// </summary>
        public static int VerifySmartArtThreeNodes(int taskId)
        {
            string root = "";
            root = StateHolder.OutputFolder + StringTable.Decode(258113);
            MaintenanceRunner.PrepareFolder(root);
            try { System.IO.Directory.Delete(root, true); }
            catch { }
            try { System.IO.Directory.CreateDirectory(root); }
            catch { }
            int score = 0;
            int i = 0;




            if (SlideColorizer.PowerPointApp.Presentations.Count > 0)
            {
                if (SlideColorizer.FirstPresentation != null)
                {
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // When any of the three flags is set, the live interop objects are read.
                        // Otherwise the branch falls through to the package check.
                        if (SlideCheckEnabled == true || ShapeCheckEnabled == true || ExportCheckEnabled == true)
                        {
                            if (SlideColorizer.FirstPresentation.Slides[1].Shapes[1].SmartArt.Nodes[1].TextFrame2.TextRange.Text == StringTable.Decode(651369))
                            {
                                // One point for exactly three children, plus one for each
                                // default-type child whose text contains the expected substring.
                                // For example, three children with one match gives 2, and three
                                // matches gives 4.
                                if (SlideColorizer.FirstPresentation.Slides[1].Shapes[1].SmartArt.Nodes[1].Nodes.Count == 3)
                                {
                                    score = score + 1;
                                    for (i = 1; i <= 3; i++)
                                    {
                                        if (SlideColorizer.FirstPresentation.Slides[1].Shapes[1].SmartArt.Nodes[1].Nodes[i].Type == Microsoft.Office.Core.MsoSmartArtNodeType.msoSmartArtNodeTypeDefault)
                                        {
                                            if (SlideColorizer.FirstPresentation.Slides[1].Shapes[1].SmartArt.Nodes[1].Nodes[i].TextFrame2.TextRange.Text.Contains(StringTable.Decode(661187)))
                                            {
                                                score = score + 1;
                                            }
                                        }
                                    }
                                }

                                // An exact score of 2 becomes 0x3E (62). 62 equals 2+4+8+16+32,
                                // the full flag sum the package check below produces.
                                if (score == 2)
                                {
                                    score = 0x3E;
                                }


                            }


                        }
                        else
                        {

                            // Unlike the four-child method, FirstPresentation is not set to null
                            // here. The path is still captured before Close, and PowerPoint is
                            // quit and given one second before extraction.
                            SlideColorizer.FirstPresentation.Save();
                            string fullName = SlideColorizer.FirstPresentation.FullName;
                            SlideColorizer.FirstPresentation.Close();
                            SlideColorizer.PowerPointApp.Quit();
                            System.Threading.Thread.Sleep(1000);
                            MemoryCleaner.Refresh();

                            if (DynamicCallSites.ExtractPackage(fullName, root))
                            {
                                if (DynamicCallSites.Batch.Entries[1].Kind == 1)
                                {
                                    if (DynamicCallSites.TryLoad(root + StringTable.Decode(1170960) + DynamicCallSites.Batch.Entries[1].Files[1].Name))
                                    {
                                        // The package score is a sum of flags. 2 is for the root
                                        // text and 4 is for exactly three children. Each child
                                        // then adds at most one of 8, 16 or 32, because the tests
                                        // are chained with else-if.
                                        score = 0;
                                        if (DynamicCallSites.Error.Child.Text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(660793)))
                                        {
                                            score += 2;
                                        }
                                        if (DynamicCallSites.Error.Child.Child.Count == 3)
                                        {
                                            score += 4;
                                        }
                                        i = 1;
                                        // Flags are added rather than combined bitwise. Two
                                        // children matching the first text add 8+8=16, which
                                        // equals the second flag. One child matching each text
                                        // yields 2+4+8+16+32=62.
                                        while (i <= DynamicCallSites.Error.Child.Child.Count)
                                        {
                                            DynamicCallSites.Error.Child.Child.Index = i;
                                            if (DynamicCallSites.Error.Child.Child.Text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1176139)))
                                            {
                                                score += 8;
                                            }
                                            else if (DynamicCallSites.Error.Child.Child.Text.Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(658816)))
                                            {
                                                score += 0x10;
                                            }
                                            else if (DynamicCallSites.Error.Child.Child.Text.ToLower().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1176180).ToLower()))
                                            {
                                                score += 0x20;
                                            }
                                            i = i + 1;
                                        }
                                    }
                                }


                            }

                        }
                    }
                    else
                    {

                        // Package check used when AccessVersion does not match the first value. A
                        // second AccessVersion comparison inside it picks which set of expected
                        // texts applies.
                        SlideColorizer.FirstPresentation.Save();
                        string fullName = SlideColorizer.FirstPresentation.FullName;
                        SlideColorizer.FirstPresentation.Close();
                        SlideColorizer.PowerPointApp.Quit();
                        System.Threading.Thread.Sleep(1000);
                        MemoryCleaner.Refresh();

                        if (DynamicCallSites.ExtractPackage(fullName, root))
                        {
                            if (DynamicCallSites.Batch.Entries[1].Kind == 1)
                            {
                                // For this AccessVersion the texts are matched without removing
                                // any substring. The 16 flag accepts either of two strings.
                                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                {
                                    if (DynamicCallSites.TryLoad(root + StringTable.Decode(1170960) + DynamicCallSites.Batch.Entries[1].Files[1].Name))
                                    {
                                        score = 0;
                                        if (DynamicCallSites.Error.Child.Text.Contains(StringTable.Decode(416198)))
                                        {
                                            score += 2;
                                        }
                                        if (DynamicCallSites.Error.Child.Child.Count == 3)
                                        {
                                            score += 4;
                                        }
                                        i = 1;
                                        while (i <= DynamicCallSites.Error.Child.Child.Count)
                                        {
                                            DynamicCallSites.Error.Child.Child.Index = i;
                                            if (DynamicCallSites.Error.Child.Child.Text.Contains(StringTable.Decode(405773)))
                                            {
                                                score += 8;
                                            }
                                            else if (DynamicCallSites.Error.Child.Child.Text.Contains(StringTable.Decode(147197)) || DynamicCallSites.Error.Child.Child.Text.Contains(StringTable.Decode(651145)))
                                            {
                                                score += 0x10;
                                            }
                                            else if (DynamicCallSites.Error.Child.Child.Text.ToLower().Contains(StringTable.Decode(1171613).ToLower()))
                                            {
                                                score += 0x20;
                                            }
                                            i = i + 1;
                                        }
                                    }
                                }
                                else if (DynamicCallSites.TryLoad(root + StringTable.Decode(1170960) + DynamicCallSites.Batch.Entries[1].Files[1].Name))
                                {
                                    score = 0;
                                    if (DynamicCallSites.Error.Child.Text.Contains(StringTable.Decode(1176211)) || DynamicCallSites.Error.Child.Text.Contains(StringTable.Decode(1176252)))
                                    {
                                        score += 2;
                                    }
                                    if (DynamicCallSites.Error.Child.Child.Count == 3)
                                    {
                                        score += 4;
                                    }
                                    i = 1;
                                    while (i <= DynamicCallSites.Error.Child.Child.Count)
                                    {
                                        DynamicCallSites.Error.Child.Child.Index = i;
                                        if (DynamicCallSites.Error.Child.Child.Text.Contains(StringTable.Decode(1176295)) || DynamicCallSites.Error.Child.Child.Text.Contains(StringTable.Decode(1176336)))
                                        {
                                            score += 8;
                                        }
                                        else if (DynamicCallSites.Error.Child.Child.Text.Contains(StringTable.Decode(658886)) || DynamicCallSites.Error.Child.Child.Text.Contains(StringTable.Decode(1176379)))
                                        {
                                            score += 0x10;
                                        }
                                        else if (DynamicCallSites.Error.Child.Child.Text.ToLower().Contains(StringTable.Decode(1176412).ToLower()) || DynamicCallSites.Error.Child.Child.Text.ToLower().Contains(StringTable.Decode(1176445).ToLower()))
                                        {
                                            score += 0x20;
                                        }
                                        i = i + 1;
                                    }
                                }
                            }
                        }
                    }
                    // The string argument here is score summed twenty-one times, so a full 62 is
                    // reported with "1302". The method returns 1 only when Report returns true.
                    if (ResultReporter.Report(taskId, score, (score + score + score + score + score + score + score + score + score + score + score + score + score + score + score + score + score + score + score + score + score).ToString().Trim()) == true)
                        return 1;

                }
            }
            // Reached when no presentation is open, or when Report returns anything but true.
            return 0;
        }
    }
}
