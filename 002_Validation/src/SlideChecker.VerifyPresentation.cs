/*
 * Checks that a heading node in the open presentation carries expected text and has exactly three
 * sub-items, two ordinary and one assistant, and reports the result for the given task. When
 * StateHolder.AccessVersion equals one decoded value and any check flag is set, it reads the
 * SmartArt on slide 1 directly through PowerPoint. Otherwise it saves and closes the presentation,
 * quits PowerPoint, extracts the saved package into a freshly emptied folder and inspects it
 * through DynamicCallSites. The file-based path picks one of three heading tests by AccessVersion
 * but scores them all alike. The method returns 1 only when ResultReporter.Report returns true.
 */
using System;
using System.Linq;
using System.IO;
using Microsoft.Vbe.Interop;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
    partial class SlideChecker
    {
        /// <summary>
        /// Returns 1 on a successful report, else 0. The COM lookups such as Slides[1].Shapes[2]
        /// are not inside a try, so a missing slide, shape or node raises an exception to the
        /// caller instead of returning 0.
        /// </summary>
        public static int VerifyPresentation(int taskNumber)
        {
            String extractFolder = "";

            // The path is plain string concatenation of OutputFolder and a decoded suffix, with no
            // Path.Combine between them.
            extractFolder = StateHolder.OutputFolder + StringTable.Decode(258113);
            MaintenanceRunner.PrepareFolder(extractFolder);

            // Deleting and recreating after PrepareFolder leaves an empty folder, so files from an
            // earlier extraction are not read by this one. The empty catches let the method go on
            // if either step fails, as when Delete throws because the folder does not exist yet.
            try { System.IO.Directory.Delete(extractFolder, true); } catch { };
            try { System.IO.Directory.CreateDirectory(extractFolder); } catch { };

            int score = 0;
            int j = 0;
            int assistantCount = 0;
            int ordinaryCount = 0;

            // Both guards must hold; with no open presentation or a null
            // SlideColorizer.Presentation nothing is checked and 0 is returned.
            if (SlideColorizer.PowerPointApp.Presentations.Count > 0)
            {
                if (SlideColorizer.Presentation != null)
                {
                    // Comparing AccessVersion with a decoded value decides whether the live check
                    // can be used at all.
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // Any one of the three flags selects the live check; with all three false
                        // this version still goes through the file-based check below.
                        if (SlideCheckEnabled == true || ShapeCheckEnabled == true || ExportCheckEnabled == true)
                        {
                            // An exact, case-sensitive match on the text of node 1 of shape 2 on
                            // slide 1 (Office collections are 1-based). A mismatch skips reporting
                            // entirely and falls through to return 0.
                            if (SlideColorizer.Presentation.Slides[1].Shapes[2].SmartArt.Nodes[1].TextFrame2.TextRange.Text == StringTable.Decode(441051))
                            {
                                if (SlideColorizer.Presentation.Slides[1].Shapes[2].SmartArt.Nodes[1].Nodes.Count == 3)
                                {
                                    score = 0;
                                    assistantCount = 0;

                                    // The count check above ensures these three are all the
                                    // children. A node of any other type adds to neither counter.
                                    for (j = 1; j <= 3; j++)
                                    {
                                        if (SlideColorizer.Presentation.Slides[1].Shapes[2].SmartArt.Nodes[1].Nodes[j].Type == Microsoft.Office.Core.MsoSmartArtNodeType.msoSmartArtNodeTypeDefault)
                                        {
                                            score++;
                                        }

                                        if (SlideColorizer.Presentation.Slides[1].Shapes[2].SmartArt.Nodes[1].Nodes[j].Type == Microsoft.Office.Core.MsoSmartArtNodeType.msoSmartArtNodeTypeAssistant)
                                        {
                                            assistantCount++;
                                        }
                                    }
                                }

                                // Turns the counts into the passing value 6 only for exactly two
                                // default and one assistant sub-item. With no match score stays 0, or
                                // holds however many default nodes were counted, and that smaller
                                // value is still reported below.
                                if (score == 2 && assistantCount == 1)
                                {
                                    score = 6;
                                }

                                // Unlike the file-based branches, this report is made even when
                                // the check failed. The last argument is five times score, so "30" for
                                // a pass and "0" when nothing matched.
                                if (ResultReporter.Report(taskNumber, score, (score + score + score + score + score).ToString().Trim()) == true)
                                {
                                    return 1;
                                }
                            }
                        }
                        else
                        {
                            // Saving first makes the file at FullName hold the current edits, and
                            // FullName is read before Close while the presentation object is still
                            // open.
                            SlideColorizer.Presentation.Save();
                            String fullName = SlideColorizer.Presentation.FullName;
                            SlideColorizer.Presentation.Close();
                            // After Quit, SlideColorizer's application and presentation are closed
                            // for the rest of this call and for any later caller.
                            SlideColorizer.PowerPointApp.Quit();
                            // The one-second pause and MemoryCleaner.Refresh run after PowerPoint
                            // has quit and before the saved package is extracted.
                            System.Threading.Thread.Sleep(1000);
                            MemoryCleaner.Refresh();

                            // Extraction must succeed and the first batch entry must hold exactly
                            // one file. That file's name, appended to the folder and a decoded
                            // part, is the path TryLoad opens.
                            if (DynamicCallSites.ExtractPackage(fullName, extractFolder) == true && DynamicCallSites.Batch.Entries[1].FileCount == 1)
                            {
                                if (DynamicCallSites.TryLoad(extractFolder + StringTable.Decode(1170960) + DynamicCallSites.Batch.Entries[1].Files[1].Name) == true)
                                {
                                    score = 0;
                                    assistantCount = 0;
                                    ordinaryCount = 0;

                                    // Case-insensitive containment, looser than the live check's
                                    // exact match. The text adds 2 and a child count of three adds
                                    // 4, so only both reach 6; the right text with four children
                                    // gives 2.
                                    if (DynamicCallSites.Error.Child.Text.ToLower().Contains(StringTable.Decode(441051).ToLower()) == true)
                                    {
                                        score = score + 2;
                                    }

                                    if (DynamicCallSites.Error.Child.Child.Count == 3)
                                    {
                                        score = score + 4;
                                    }

                                    // Counts every sub-item, not just the first three, so a
                                    // heading with extra children still fails through ordinaryCount even
                                    // before the count check is considered.
                                    for (j = 1; j <= DynamicCallSites.Error.Child.Child.Count; j++)
                                    {
                                        // Setting Index selects the child that IsAssistant then
                                        // describes, so these two statements must stay in this
                                        // order.
                                        DynamicCallSites.Error.Child.Child.Index = j;

                                        if (DynamicCallSites.Error.Child.Child.IsAssistant == true)
                                        {
                                            assistantCount++;
                                        }
                                        else
                                        {
                                            ordinaryCount++;
                                        }
                                    }

                                    // For example, three children with two assistants give score 6
                                    // but assistantCount 2 and ordinaryCount 1, so nothing is
                                    // reported and 0 is returned.
                                    if (score == 6 && assistantCount == 1 && ordinaryCount == 2)
                                    {
                                        // The last argument is 3 * ordinaryCount + 4 * score; for a pass with ordinaryCount = 2 and
                                        // score = 6 that is "30", the same string the live check
                                        // sends.
                                        if (ResultReporter.Report(taskNumber, score, (ordinaryCount + ordinaryCount + ordinaryCount + score + score + score + score).ToString().Trim()) == true)
                                        {
                                            return 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The same save, close, quit and extract sequence as above, taken whenever
                        // AccessVersion does not equal the first decoded value, whatever the check
                        // flags are.
                        SlideColorizer.Presentation.Save();
                        String fullName = SlideColorizer.Presentation.FullName;
                        SlideColorizer.Presentation.Close();
                        SlideColorizer.PowerPointApp.Quit();
                        System.Threading.Thread.Sleep(1000);
                        MemoryCleaner.Refresh();

                        if (DynamicCallSites.ExtractPackage(fullName, extractFolder) == true && DynamicCallSites.Batch.Entries[1].FileCount == 1)
                        {
                            if (DynamicCallSites.TryLoad(extractFolder + StringTable.Decode(1170960) + DynamicCallSites.Batch.Entries[1].Files[1].Name) == true)
                            {
                                score = 0;
                                assistantCount = 0;
                                ordinaryCount = 0;

                                // A second decoded version value chooses the heading test; the two
                                // inner branches differ only in the text they accept.
                                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                {
                                    if (DynamicCallSites.Error.Child.Text.ToLower().Contains(StringTable.Decode(651145).ToLower()) == true)
                                    {
                                        score = score + 2;
                                    }

                                    if (DynamicCallSites.Error.Child.Child.Count == 3)
                                    {
                                        score = score + 4;
                                    }

                                    for (j = 1; j <= DynamicCallSites.Error.Child.Child.Count; j++)
                                    {
                                        DynamicCallSites.Error.Child.Child.Index = j;

                                        if (DynamicCallSites.Error.Child.Child.IsAssistant == true)
                                        {
                                            assistantCount++;
                                        }
                                        else
                                        {
                                            ordinaryCount++;
                                        }
                                    }

                                    // The pass rule is the same as in the first file-based branch:
                                    // text and count both matched, one assistant and two ordinary
                                    // children.
                                    if (score == 6 && assistantCount == 1 && ordinaryCount == 2)
                                    {
                                        // For a pass this again sends "30" (3 * 2 + 4 * 6) as the
                                        // last argument.
                                        if (ResultReporter.Report(taskNumber, score, (ordinaryCount + ordinaryCount + ordinaryCount + score + score + score + score).ToString().Trim()) == true)
                                        {
                                            return 1;
                                        }
                                    }
                                } 
                                else
                                {
                                    // Any of three heading forms earns the 2 points. The first two
                                    // are case-insensitive containment tests. The third removes a
                                    // decoded substring from the lowercased text and trims it,
                                    // then looks for a decoded value that is not itself
                                    // lowercased.
                                    if (DynamicCallSites.Error.Child.Text.ToLower().Contains(StringTable.Decode(1176379).ToLower()) == true || DynamicCallSites.Error.Child.Text.ToLower().Contains(StringTable.Decode(1176480).ToLower()) == true || DynamicCallSites.Error.Child.Text.ToLower().Replace(StringTable.Decode(20656), "").Trim().Contains(StringTable.Decode(1176515)) == true)
                                    {
                                        score = score + 2;
                                    }

                                    if (DynamicCallSites.Error.Child.Child.Count == 3)
                                    {
                                        score = score + 4;
                                    }

                                    // The counting and scoring here match the other file-based
                                    // branches, so a heading with more than three children fails
                                    // through both score and ordinaryCount.
                                    for (j = 1; j <= DynamicCallSites.Error.Child.Child.Count; j++)
                                    {
                                        DynamicCallSites.Error.Child.Child.Index = j;

                                        if (DynamicCallSites.Error.Child.Child.IsAssistant == true)
                                        {
                                            assistantCount++;
                                        }
                                        else
                                        {
                                            ordinaryCount++;
                                        }
                                    }

                                    if (score == 6 && assistantCount == 1 && ordinaryCount == 2)
                                    {
                                        if (ResultReporter.Report(taskNumber, score, (ordinaryCount + ordinaryCount + ordinaryCount + score + score + score + score).ToString().Trim()) == true)
                                        {
                                            return 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached when a guard, text match, extraction or load fails, when the pass rule is
            // not met, or when Report returns false.
            return 0;
        }
    }
}
