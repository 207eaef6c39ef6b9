/*
 * Grades a SmartArt exercise on the first slide of the open PowerPoint presentation and reports a
 * score through ResultReporter.Report, returning 1 when that report succeeds and 0 otherwise.
 * Depending on StateHolder.AccessVersion and three check flags, it either inspects the SmartArt
 * nodes live through the PowerPoint object model, or saves and closes the presentation, quits
 * PowerPoint and scores the saved file through DynamicCallSites. Both file-based paths share one
 * rule: full credit needs score 6, titleScore 3 and bodyScore 8, which gives a reported value of
 * 72. The live path also reports 72 on a full pass.
 */
using System;

namespace Validation
{



    partial class SlideChecker
    {
        public static int CheckSmartArt(int testNumber)
        {
            string folderPath = "";
            // Working folder for the saved-file check, built under the shared output folder.
            folderPath = StateHolder.OutputFolder + StringTable.Decode(258113);
            MaintenanceRunner.PrepareFolder(folderPath);
            //Eliminar carpeta si es que existe
            try
            {
                // Failures in the delete and create steps are swallowed, so a missing folder or a
                // locked file does not stop grading; the goal is that the extraction below starts
                // from an empty folder.
                System.IO.Directory.Delete(folderPath, true);
            }
            catch { }
            //Crear carpeta
            try
            {
                System.IO.Directory.CreateDirectory(folderPath);
            }
            catch { }
            // Counters shared by all three grading paths; each file-based path resets them before
            // scoring.
            int score = 0;
            int index = 0;
            int titleScore = 0;
            int bodyScore = 0;
            // Nothing is graded, and 0 is returned, unless PowerPoint has at least one open
            // presentation and SlideColorizer holds one.
            if (SlideColorizer.PowerPointApp.Presentations.Count > 0)
            {
                if (SlideColorizer.Presentation != null)
                {
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // With any check flag set, the nodes are read live and PowerPoint stays
                        // open; otherwise the presentation is saved and PowerPoint is quit before
                        // scoring.
                        if (SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                        {
                            // All indexes are 1-based, as in Office collections; the first shape
                            // on slide 1 must be SmartArt with a first node, or the COM call
                            // throws instead of returning false.
                            if (SlideColorizer.Presentation.Slides[1].Shapes[1].SmartArt.Nodes[1].TextFrame2.TextRange.Text == StringTable.Decode(651369))
                            {
                                if (SlideColorizer.Presentation.Slides[1].Shapes[1].SmartArt.Nodes[1].Nodes.Count == 3)
                                {
                                    // One point for the root text matching and having exactly
                                    // three children; each child can then add at most one point,
                                    // because a node's Type is either default or assistant, so 4
                                    // is the maximum.
                                    score++;
                                    index = 1;
                                    for (; index <= 3; index++)
                                    {
                                        if (SlideColorizer.Presentation.Slides[1].Shapes[1].SmartArt.Nodes[1].Nodes[index].Type == Microsoft.Office.Core.MsoSmartArtNodeType.msoSmartArtNodeTypeDefault)
                                        {
                                            if (!SlideColorizer.Presentation.Slides[1].Shapes[1].SmartArt.Nodes[1].Nodes[index].TextFrame2.TextRange.Text.Contains(StringTable.Decode(661187)))
                                            { score++; }
                                        }
                                        if (SlideColorizer.Presentation.Slides[1].Shapes[1].SmartArt.Nodes[1].Nodes[index].Type == Microsoft.Office.Core.MsoSmartArtNodeType.msoSmartArtNodeTypeAssistant)
                                        {
                                            if (SlideColorizer.Presentation.Slides[1].Shapes[1].SmartArt.Nodes[1].Nodes[index].TextFrame2.TextRange.Text.Contains(StringTable.Decode(661187)))
                                            { score++; }
                                        }
                                    }
                                }
                                // A perfect live result of 4 is raised to 6 so that 12 * score
                                // reports 72, matching the value the file-based paths report on a
                                // full pass. A partial score is still reported, e.g. score 2
                                // reports 24.
                                if (score == 4)
                                {
                                    score = 6;
                                }
                                if (ResultReporter.Report(testNumber, score, (12 * score).ToString().Trim()))
                                {
                                    return 1;
                                }
                            }
                        }
                        else
                        {
                            // FullName is read after Save but before Close, while the presentation
                            // object is still usable; after Quit the PowerPoint objects held by
                            // SlideColorizer cannot be used again in this run.
                            SlideColorizer.Presentation.Save();
                            // Every step is followed by a pause and MemoryCleaner.Refresh so each
                            // operation settles before the next one starts.
                            System.Threading.Thread.Sleep(1500);
                            MemoryCleaner.Refresh();
                            string savedPath = SlideColorizer.Presentation.FullName;
                            SlideColorizer.Presentation.Close();
                            System.Threading.Thread.Sleep(200);
                            MemoryCleaner.Refresh();
                            SlideColorizer.PowerPointApp.Quit();
                            System.Threading.Thread.Sleep(1500);
                            MemoryCleaner.Refresh();
                            // Extraction takes the saved presentation path and the emptied working
                            // folder; a false result ends grading with 0.
                            if (DynamicCallSites.ExtractPackage(savedPath, folderPath))
                            {
                                System.Threading.Thread.Sleep(1000);
                                MemoryCleaner.Refresh();
                                // The first batch entry must have Kind 1 before its first file
                                // name is used to build the path that is loaded.
                                if (DynamicCallSites.Batch.Entries[1].Kind == 1)
                                {
                                    System.Threading.Thread.Sleep(1000);
                                    MemoryCleaner.Refresh();
                                    if (DynamicCallSites.TryLoad(folderPath + StringTable.Decode(1170960) + DynamicCallSites.Batch.Entries[1].Files[1].Name))
                                    {
                                        System.Threading.Thread.Sleep(1000);
                                        MemoryCleaner.Refresh();
                                        score = 0;
                                        titleScore = 0;
                                        bodyScore = 0;
                                        // Text is lowercased and a decoded substring is removed
                                        // before the containment test, so case and that substring
                                        // do not affect the match. Root text worth 2, exactly
                                        // three children worth 4, so score reaches 6 only when
                                        // both hold.
                                        if (DynamicCallSites.Error.Child.Text.ToLower().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(660793).ToLower()))
                                        { score = score + 2; }
                                        if (DynamicCallSites.Error.Child.Child.Count == 3)
                                        { score = score + 4; }
                                        index = 1;
                                        for (; index <= DynamicCallSites.Error.Child.Child.Count; index++)
                                        {
                                            // Index works as a cursor: setting it selects which
                                            // child IsAssistant and Text read, so it must be set
                                            // before either is read.
                                            DynamicCallSites.Error.Child.Child.Index = index;
                                            // Each assistant child adds 1 plus 2 for matching
                                            // text, and each other child adds 1 plus 2 or 4 for
                                            // its text. With three children, titleScore 3 and
                                            // bodyScore 8 can only come from one matching
                                            // assistant (1+2) and two body nodes, one worth 1+2
                                            // and one worth 1+4; three non-matching assistants
                                            // also give titleScore 3 but leave bodyScore at 0.
                                            if (DynamicCallSites.Error.Child.Child.IsAssistant)
                                            {
                                                titleScore++;
                                                if (DynamicCallSites.Error.Child.Child.Text.ToLower().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1176180).ToLower()))
                                                { titleScore = titleScore + 2; }
                                            }
                                            else
                                            {
                                                bodyScore++;
                                                if (DynamicCallSites.Error.Child.Child.Text.ToLower().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(658816).ToLower()))
                                                { bodyScore = bodyScore + 2; }
                                                else if (DynamicCallSites.Error.Child.Child.Text.ToLower().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1176139).ToLower()))
                                                { bodyScore = bodyScore + 4; }
                                            }
                                        }
                                        if (score == 6 && titleScore == 3 && bodyScore == 8)
                                        {
                                            // With score 6 and bodyScore 8 the value is 5*8 + 4*6
                                            // + 8 = 72, the same figure the live path reports.
                                            if (ResultReporter.Report(testNumber, score, (bodyScore + bodyScore + bodyScore + bodyScore + bodyScore + score + score + score + score + bodyScore).ToString().Trim()))
                                            {
                                                return 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // This path is taken for any other AccessVersion and always works on the
                        // saved file; the save, close and quit order follows the same rule as the
                        // path above.
                        SlideColorizer.Presentation.Save();
                        System.Threading.Thread.Sleep(1500);
                        MemoryCleaner.Refresh();
                        string savedPath = SlideColorizer.Presentation.FullName;
                        SlideColorizer.Presentation.Close();
                        System.Threading.Thread.Sleep(200);
                        MemoryCleaner.Refresh();
                        SlideColorizer.PowerPointApp.Quit();
                        System.Threading.Thread.Sleep(1500);
                        MemoryCleaner.Refresh();
                        if (DynamicCallSites.ExtractPackage(savedPath, folderPath))
                        {
                            System.Threading.Thread.Sleep(1000);
                            MemoryCleaner.Refresh();
                            if (DynamicCallSites.Batch.Entries[1].Kind == 1)
                            {
                                System.Threading.Thread.Sleep(1000);
                                MemoryCleaner.Refresh();
                                if (DynamicCallSites.TryLoad(folderPath + StringTable.Decode(1170960) + DynamicCallSites.Batch.Entries[1].Files[1].Name))
                                {
                                    System.Threading.Thread.Sleep(1000);
                                    MemoryCleaner.Refresh();
                                    score = 0;
                                    titleScore = 0;
                                    bodyScore = 0;
                                    // Two alternatives are accepted for the root text: a plain
                                    // lowercase containment, or the trimmed text with the decoded
                                    // substring removed.
                                    if (DynamicCallSites.Error.Child.Text.ToLower().Contains(StringTable.Decode(416198).ToLower()) ||
                                        DynamicCallSites.Error.Child.Text.ToLower().Trim().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1172428).ToLower()))
                                    { score = score + 2; }
                                    if (DynamicCallSites.Error.Child.Child.Count == 3)
                                    { score = score + 4; }
                                    index = 1;
                                    for (; index <= DynamicCallSites.Error.Child.Child.Count; index++)
                                    {
                                        DynamicCallSites.Error.Child.Child.Index = index;
                                        if (DynamicCallSites.Error.Child.Child.IsAssistant)
                                        {
                                            titleScore++;
                                            // Continue skips the +2 when neither alternative
                                            // matches; if either matches, control falls through to
                                            // the +2 award.
                                            if (!DynamicCallSites.Error.Child.Child.Text.ToLower().Contains(StringTable.Decode(1171613).ToLower()))
                                            {
                                                if (!DynamicCallSites.Error.Child.Child.Text.ToLower().Trim().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1171155).ToLower()))
                                                { continue; }
                                            }
                                            titleScore = titleScore + 2;
                                        }
                                        else
                                        {
                                            bodyScore++;
                                            // A body node matching either of the first two
                                            // alternatives gets +2; otherwise +4 is given only if
                                            // one of the next two matches, and continue skips the
                                            // award when none do.
                                            if (DynamicCallSites.Error.Child.Child.Text.ToLower().Contains(StringTable.Decode(651145).ToLower()) ||
                                                DynamicCallSites.Error.Child.Child.Text.ToLower().Trim().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1171124).ToLower()))
                                            { bodyScore = bodyScore + 2; }
                                            else
                                            {
                                                if (!DynamicCallSites.Error.Child.Child.Text.ToLower().Contains(StringTable.Decode(405773).ToLower()))
                                                {
                                                    if (!DynamicCallSites.Error.Child.Child.Text.ToLower().Trim().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1172486).ToLower()))
                                                    { continue; }
                                                }
                                                bodyScore = bodyScore + 4;
                                            }
                                        }
                                    }
                                    // The pass rule and the reported value of 72 are the same as
                                    // in the previous path, so both paths grade to the same scale.
                                    if (score == 6 && titleScore == 3 && bodyScore == 8)
                                    {
                                        if (ResultReporter.Report(testNumber, score, (bodyScore + bodyScore + bodyScore + bodyScore + bodyScore + score + score + score + score + bodyScore).ToString().Trim()))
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
            // Reached when any check fails or ResultReporter.Report returns false.
            return 0;
        }//public 
    }//class 
}//namespace 
