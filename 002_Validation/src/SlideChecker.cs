/*
 * Grades one question on the chart in the second shape of the first slide and reports the result
 * through ResultReporter.Report. The chart is first read live through SlideColorizer's PowerPoint
 * objects. If that check doesn't pass, the presentation is saved, PowerPoint is closed and quit,
 * and the saved package is unpacked into a fresh work folder so its XML can be scored item by
 * item. StateHolder.AccessVersion, isModeA and four check flags choose between two chart rules and
 * two branches decided by DynamicCallSites.IsTrue. Any early return of 0 leaves the question
 * unreported.
 */
using System;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

namespace Validation
{
    /// <summary>
    /// Checks the chart of the first slide and the saved presentation package.
    /// </summary>
    internal partial class SlideChecker
    {
        /// <summary>Checks the chart of the presentation.</summary>
        /// <param name="questionNumber">Number of the question to report.</param>
        /// <returns>1 when the result was reported, otherwise 0.</returns>
        public static int CheckPresentationChart(int questionNumber)
        {
            // score counts passed checks and is the value finally handed to ResultReporter.Report;
            // workFolder gets its real path a few lines down.
            string workFolder = "";
            int score = 0;

            // The work folder is a decoded entry appended to StateHolder.OutputFolder; the saved
            // presentation is unpacked here later, on the package-checking paths.
            workFolder = StateHolder.OutputFolder + StringTable.Decode(258113);

            // MaintenanceRunner.PrepareFolder runs first. The folder is then deleted and
            // recreated, so no files from an earlier unpack remain when the package is extracted
            // again.
            MaintenanceRunner.PrepareFolder(workFolder);

            try
            {
                // Recursive delete. A missing folder throws DirectoryNotFoundException and a file
                // in use throws IOException; the empty catch swallows both and the check carries
                // on.
                System.IO.Directory.Delete(workFolder, true);
            }
            catch { }
            try
            {
                // Creation errors are swallowed too, so trouble with the work folder never stops
                // the method before the presentation is checked.
                System.IO.Directory.CreateDirectory(workFolder);
            }
            catch { }

            // Holds twice the slide count once a branch below sets it, and is added to score to
            // build the text passed to Report.
            int checkValue = 0;
            // These XML handles are shared by both package-checking paths. document holds the
            // unpacked part, slideNode the node whose attributes are matched against one series'
            // expected entries, and childNode one of that node's point values.
            MSXML.DOMDocument document = null;
            MSXML.IXMLDOMNode childNode = null;
            MSXML.IXMLDOMNode slideNode = null;
            // With no presentation open, nothing is scored or reported and the method returns 0.
            if (SlideColorizer.PowerPointApp.Presentations.Count > 0)
            {
                // ActivePresentation must also be set, because every PowerPoint object read below
                // is reached through it.
                if (SlideColorizer.ActivePresentation != null)
                {
                    // A match with this decoded entry selects the first chart rule; any other
                    // AccessVersion goes to the flag test further down.
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // When isModeA is true, the chart is not examined, and the score comes
                        // from DynamicCallSites.IsTrue in the else branch.
                        if (!isModeA)
                        {
                            // The nested tests read slots 1 to 9 in order: a fixed entry, then the
                            // two series names, then the category, first-series value and
                            // second-series value of point one, then the same three for point two.
                            string[] chartValues = new string[10];
                            try
                            {
                                SeriesCollection seriesCollection = null;
                                // Slides and Shapes are 1-based, so this is the first slide's
                                // second shape. If that shape is missing or holds no chart, the
                                // call throws and the empty catch leaves score at 0.
                                seriesCollection = (Microsoft.Office.Interop.PowerPoint.SeriesCollection)
                                    SlideColorizer.ActivePresentation.Slides[1].Shapes[2].Chart.SeriesCollection(Type.Missing);
                                // XValues gives a series' category labels and Values its numbers.
                                // Item(2) throws when the chart has only one series, which also
                                // lands in the catch.
                                System.Array categoryValues = (Array)seriesCollection.Item(1).XValues;
                                System.Array firstValues = (Array)seriesCollection.Item(1).Values;
                                System.Array secondValues = (Array)seriesCollection.Item(2).Values;

                                chartValues[1] = StringTable.Decode(20656);
                                chartValues[2] = seriesCollection.Item(1).Name;
                                chartValues[3] = seriesCollection.Item(2).Name;
                                // Indexes 1 and 2 read the first two points, and a series with
                                // fewer points throws from GetValue. Values are compared as the
                                // text that ToString produces, not as numbers.
                                chartValues[4] = categoryValues.GetValue(1).ToString();
                                chartValues[5] = firstValues.GetValue(1).ToString();
                                chartValues[6] = secondValues.GetValue(1).ToString();
                                chartValues[7] = categoryValues.GetValue(2).ToString();
                                chartValues[8] = firstValues.GetValue(2).ToString();
                                chartValues[9] = secondValues.GetValue(2).ToString();
                                // Every test in this chain must pass for the live check to score.
                                // The first mismatch leaves score at 0 without an exception. For
                                // example, if the names and categories match but the first value
                                // equals none of its three accepted entries, the chain stops there
                                // and control falls to the package check.
                                if (chartValues[1] == StringTable.Decode(20656))
                                {
                                    if (chartValues[2] == StringTable.Decode(421535))
                                    {
                                        if (chartValues[3] == StringTable.Decode(1156649))
                                        {
                                            if (chartValues[4] == StringTable.Decode(37275))
                                            {
                                                // Each value test accepts any one of three decoded
                                                // entries, while the name and category tests accept
                                                // exactly one.
                                                if (chartValues[5] == StringTable.Decode(1156662) ||
                                                    chartValues[5] == StringTable.Decode(1156669) ||
                                                    chartValues[5] == StringTable.Decode(1156676))
                                                {
                                                    if (chartValues[6] == StringTable.Decode(1156683) ||
                                                        chartValues[6] == StringTable.Decode(1156690) || chartValues[6] == StringTable.Decode(1156697))
                                                    {
                                                        if (chartValues[7] == StringTable.Decode(37158))
                                                        {
                                                            if (chartValues[8] == StringTable.Decode(1156704) ||
                                                                chartValues[8] == StringTable.Decode(1156711) ||
                                                                chartValues[8] == StringTable.Decode(1156718))
                                                            {
                                                                if (chartValues[9] == StringTable.Decode(380710) ||
                                                                    chartValues[9] == StringTable.Decode(291493) ||
                                                                    chartValues[9] == StringTable.Decode(291500))
                                                                {
                                                                    // The chart type is tested last and must be a
                                                                    // clustered column chart, so a chart with matching
                                                                    // data but another type still scores 0.
                                                                    if (SlideColorizer.ActivePresentation.Slides[1].Shapes[2].Chart.ChartType ==
                                                                        Microsoft.Office.Core.XlChartType.xlColumnClustered)
                                                                    {
                                                                        // score becomes 1, and checkValue becomes twice the
                                                                        // slide count. With 3 slides checkValue is 6, so the
                                                                        // text later reported is "7".
                                                                        score++;
                                                                        checkValue = SlideColorizer.ActivePresentation.Slides.Count +
                                                                            SlideColorizer.ActivePresentation.Slides.Count;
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
                            catch { }
                            // Runs only when the live check failed, whether by a mismatch or by an
                            // exception from a missing chart, series or point. A pass skips the
                            // package check and goes straight to reporting.
                            if (score == 0)
                            {
                                // Saving first makes the package on disk match the presentation as
                                // it stands now, because the XML checks below read that file
                                // rather than the live objects.
                                SlideColorizer.ActivePresentation.Save();

                                // checkValue has to be taken here, while the presentation is still
                                // open; after Close its Slides can no longer be read.
                                checkValue = SlideColorizer.ActivePresentation.Slides.Count +
                                    SlideColorizer.ActivePresentation.Slides.Count;

                                // FullName is read before Close for the same reason, and it is the
                                // path later handed to ExtractPackage.
                                String savedPath = SlideColorizer.ActivePresentation.FullName;
                                // The presentation is closed, PowerPoint quits and
                                // ActivePresentation is cleared. After this path SlideColorizer
                                // holds no open presentation, so later code that needs one has to
                                // open it again.
                                SlideColorizer.ActivePresentation.Close();
                                SlideColorizer.PowerPointApp.Quit();
                                SlideColorizer.ActivePresentation = null;
                                SlideColorizer.ActivePresentation = null;
                                // A one-second pause follows Quit, before MemoryCleaner.Refresh
                                // runs and the saved file is unpacked.
                                System.Threading.Thread.Sleep(1000);
                                MemoryCleaner.Refresh();
                                // Because of the &&, Batch is read only after ExtractPackage
                                // returns true. Its first entry must have Kind 1, and that entry's
                                // first file Name, joined to workFolder with a decoded entry,
                                // names the XML part loaded next. If either test fails, score
                                // stays 0 and is still reported.
                                if (DynamicCallSites.ExtractPackage(savedPath, workFolder) &&
                                    DynamicCallSites.Batch.Entries[1].Kind == 1)
                                {
                                    document = DynamicCallSites.LoadXmlDocument(workFolder +
                                        StringTable.Decode(1156725) +
                                        DynamicCallSites.Batch.Entries[1].Files[1].Name);
                                    // A part that can't be loaded ends the method with 0 and no
                                    // report. A failed extraction, by contrast, still reaches
                                    // Report with score 0.
                                    if (document == null)
                                    {
                                        return 0;
                                    }
                                    // Scoring restarts from zero. From here each matching item
                                    // adds one, 24 items in all on this path.
                                    score = 0;
                                    // Two document-level values are matched first. Each is read by
                                    // GetNodeValue with the same decoded second argument that
                                    // every node-value check below uses.
                                    if (DynamicCallSites.GetNodeValue(document,
                                        StringTable.Decode(1156748),
                                        StringTable.Decode(360770)) ==
                                        StringTable.Decode(27395))
                                    {
                                        score++;
                                    }
                                    if (DynamicCallSites.GetNodeValue(document,
                                        StringTable.Decode(1156851),
                                        StringTable.Decode(360770)) ==
                                        StringTable.Decode(1156958))
                                    {
                                        score++;
                                    }

                                    // FindNode picks one node by five decoded entries. The last
                                    // one, 16172 here and 16461 in the second lookup, selects the
                                    // first or second item, and the checks below match this node
                                    // against the first series' expected entries.
                                    slideNode = DynamicCallSites.FindNode(document,
                                        StringTable.Decode(371208), StringTable.Decode(371293),
                                        StringTable.Decode(1156977), StringTable.Decode(360770),
                                        StringTable.Decode(16172));
                                    // A missing node ends the method with 0 and no report, as does
                                    // every null lookup that follows.
                                    if (slideNode == null)
                                    {
                                        return 0;
                                    }
                                    // valuePrefix stays empty on this path, so the later
                                    // comparisons that prepend it match the bare decoded entry.
                                    string valuePrefix = "";
                                    // Seven checks on this node follow: six attributes read by
                                    // GetAttributeValue and one child value read by GetNodeValue.
                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1156988)) ==
                                        StringTable.Decode(1157023))
                                    {
                                        score++;
                                    }
                                    // This uses the same decoded entry as the live first-series
                                    // name test, so the name must match exactly in both views.
                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(371369)) ==
                                        StringTable.Decode(421535))
                                    {
                                        score++;
                                    }
                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157050)) ==
                                        StringTable.Decode(1157087))
                                    {
                                        score++;
                                    }
                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157124)) ==
                                        StringTable.Decode(413327))
                                    {
                                        score++;
                                    }
                                    // GetNodeValue reads a child's value rather than an attribute,
                                    // with the same decoded second argument used for the
                                    // document-level checks.
                                    if (DynamicCallSites.GetNodeValue(slideNode,
                                        StringTable.Decode(1157201),
                                        StringTable.Decode(360770)) ==
                                        StringTable.Decode(38012))
                                    {
                                        score++;
                                    }
                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157272)) ==
                                        StringTable.Decode(1157309))
                                    {
                                        score++;
                                    }
                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157346)) ==
                                        StringTable.Decode(380700))
                                    {
                                        score++;
                                    }

                                    // FindChildNode searches below slideNode. With 1157423 as the
                                    // first argument, the found node's attribute 1157490 is
                                    // matched against a category entry; with 1157497, against a
                                    // value entry. The last argument again chooses point one
                                    // (16172) or point two (16461).
                                    childNode = DynamicCallSites.FindChildNode(slideNode,
                                        StringTable.Decode(1157423),
                                        StringTable.Decode(1157474),
                                        StringTable.Decode(1157483),
                                        StringTable.Decode(16172));
                                    if (childNode == null)
                                    {
                                        return 0;
                                    }
                                    // Category of point one: the same entry the live test checked
                                    // in chartValues[4].
                                    if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                        StringTable.Decode(37275))
                                    {
                                        score++;
                                    }
                                    childNode = DynamicCallSites.FindChildNode(slideNode,
                                        StringTable.Decode(1157423),
                                        StringTable.Decode(1157474),
                                        StringTable.Decode(1157483),
                                        StringTable.Decode(16461));
                                    if (childNode == null)
                                    {
                                        return 0;
                                    }
                                    // Category of point two, matching the live test on
                                    // chartValues[7].
                                    if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                        StringTable.Decode(37158))
                                    {
                                        score++;
                                    }
                                    childNode = DynamicCallSites.FindChildNode(slideNode,
                                        StringTable.Decode(1157497),
                                        StringTable.Decode(1157474),
                                        StringTable.Decode(1157483),
                                        StringTable.Decode(16172));
                                    if (childNode == null)
                                    {
                                        return 0;
                                    }
                                    // The live test allowed three entries for the first value, but
                                    // only one of them is accepted here.
                                    if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                        StringTable.Decode(1156669))
                                    {
                                        score++;
                                    }
                                    childNode = DynamicCallSites.FindChildNode(slideNode,
                                        StringTable.Decode(1157497),
                                        StringTable.Decode(1157474),
                                        StringTable.Decode(1157483),
                                        StringTable.Decode(16461));
                                    if (childNode == null)
                                    {
                                        return 0;
                                    }
                                    // In the same way, point two of the first series must equal
                                    // one specific entry out of the three the live test allowed.
                                    if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                        StringTable.Decode(1156711))
                                    {
                                        score++;
                                    }

                                    // The second lookup uses 16461 to select the second item. Its
                                    // checks mirror those above but use the second series'
                                    // expected entries.
                                    slideNode = DynamicCallSites.FindNode(document,
                                        StringTable.Decode(371208), StringTable.Decode(371293),
                                        StringTable.Decode(1156977), StringTable.Decode(360770),
                                        StringTable.Decode(16461));
                                    if (slideNode == null)
                                    {
                                        return 0;
                                    }

                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1156988)) ==
                                        StringTable.Decode(1157548))
                                    {
                                        score++;
                                    }
                                    // The name is trimmed and lowercased on both sides, so " Abc"
                                    // matches "abc". The live test compared the same entry
                                    // exactly.
                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(371369)).Trim().ToLower() ==
                                        StringTable.Decode(1156649).ToLower())
                                    {
                                        score++;
                                    }
                                    // With the empty prefix this is an exact match on one entry,
                                    // different from the one the first node's 1157050 check
                                    // expects.
                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157050)) ==
                                        valuePrefix + StringTable.Decode(1157575))
                                    {
                                        score++;
                                    }
                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157124)) ==
                                        StringTable.Decode(413327))
                                    {
                                        score++;
                                    }
                                    if (DynamicCallSites.GetNodeValue(slideNode,
                                        StringTable.Decode(1157201),
                                        StringTable.Decode(360770)) ==
                                        StringTable.Decode(38012))
                                    {
                                        score++;
                                    }
                                    // The expected entry differs from the first node's 1157272
                                    // check, while attributes 1157124 and 1157346 expect the same
                                    // entries on both nodes.
                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157272)) ==
                                        valuePrefix + StringTable.Decode(1157596))
                                    {
                                        score++;
                                    }
                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157346)) ==
                                        StringTable.Decode(380700))
                                    {
                                        score++;
                                    }

                                    // The point checks for the second node reuse the same child
                                    // selectors as the first node's checks.
                                    childNode = DynamicCallSites.FindChildNode(slideNode,
                                        StringTable.Decode(1157423),
                                        StringTable.Decode(1157474),
                                        StringTable.Decode(1157483),
                                        StringTable.Decode(16172));
                                    if (childNode == null)
                                    {
                                        return 0;
                                    }
                                    if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                        StringTable.Decode(37275))
                                    {
                                        score++;
                                    }
                                    childNode = DynamicCallSites.FindChildNode(slideNode,
                                        StringTable.Decode(1157423),
                                        StringTable.Decode(1157474),
                                        StringTable.Decode(1157483),
                                        StringTable.Decode(16461));
                                    if (childNode == null)
                                    {
                                        return 0;
                                    }
                                    if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                        StringTable.Decode(37158))
                                    {
                                        score++;
                                    }

                                    childNode = DynamicCallSites.FindChildNode(slideNode,
                                        StringTable.Decode(1157497),
                                        StringTable.Decode(1157474),
                                        StringTable.Decode(1157483),
                                        StringTable.Decode(16172));
                                    if (childNode == null)
                                    {
                                        return 0;
                                    }
                                    // Point one of the second series must equal one of the three
                                    // entries the live test accepted for chartValues[6].
                                    if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                        StringTable.Decode(1156690))
                                    {
                                        score++;
                                    }
                                    childNode = DynamicCallSites.FindChildNode(slideNode,
                                        StringTable.Decode(1157497),
                                        StringTable.Decode(1157474),
                                        StringTable.Decode(1157483),
                                        StringTable.Decode(16461));
                                    if (childNode == null)
                                    {
                                        return 0;
                                    }
                                    // Point two of the second series must equal one of the three
                                    // entries the live test accepted for chartValues[9].
                                    if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                        StringTable.Decode(291493))
                                    {
                                        score++;
                                    }
                                    // Of the 24 items, 22 or more counts as a pass and score
                                    // collapses to 1. Below that, the raw count, for example 21,
                                    // is what gets reported.
                                    if (score >= 22)
                                    {
                                        score = 0;
                                        score++;
                                    }

                                }
                            }
                        }
                        else
                        {
                            // This branch doesn't examine the chart. checkValue is twice the slide
                            // count, and score is 1 only when DynamicCallSites.IsTrue returns
                            // true.
                            checkValue = SlideColorizer.ActivePresentation.Slides.Count + SlideColorizer.ActivePresentation.Slides.Count;
                            if (DynamicCallSites.IsTrue())
                            {
                                score++;
                            }
                        }
                    }
                    else if (ShadowCheckEnabled || SlideCheckEnabled ||
                             ShapeCheckEnabled || ExportCheckEnabled)
                    {
                        string[] chartData = new string[10];
                        try
                        {
                            SeriesCollection chartSeries = null;
                            // Unlike the first rule, this checks HasChart first, so a shape
                            // without a chart leaves score at 0 without an exception. A missing
                            // slide or shape still throws into the catch.
                            if (SlideColorizer.ActivePresentation.Slides[1].Shapes[2].HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                            {
                                if (SlideColorizer.ActivePresentation.Slides[1].Shapes[2].Chart != null)
                                {
                                    chartSeries = (Microsoft.Office.Interop.PowerPoint.SeriesCollection)
                                        SlideColorizer.ActivePresentation.Slides[1].Shapes[2].Chart.SeriesCollection(Type.Missing);
                                    // Series and point reads work as in the first rule; a missing
                                    // second series or point throws and the catch leaves score at
                                    // 0.
                                    System.Array categoryValues = (Array)chartSeries.Item(1).XValues;
                                    System.Array firstValues = (Array)chartSeries.Item(1).Values;
                                    System.Array secondValues = (Array)chartSeries.Item(2).Values;

                                    chartData[1] = StringTable.Decode(20656);
                                    chartData[2] = chartSeries.Item(1).Name;
                                    chartData[3] = chartSeries.Item(2).Name;
                                    chartData[4] = categoryValues.GetValue(1).ToString();
                                    chartData[5] = firstValues.GetValue(1).ToString();
                                    chartData[6] = secondValues.GetValue(1).ToString();
                                    chartData[7] = categoryValues.GetValue(2).ToString();
                                    chartData[8] = firstValues.GetValue(2).ToString();
                                    chartData[9] = secondValues.GetValue(2).ToString();
                                    // The fixed entry and the first series name must both match.
                                    // The second series name may be either of two entries, and the
                                    // value tests accept the same three entries per slot as the
                                    // first rule.
                                    if (chartData[1] == StringTable.Decode(20656) &&
                                        chartData[2] == StringTable.Decode(421535))
                                    {
                                        if (chartData[3] == StringTable.Decode(1109383) ||
                                            chartData[3] == StringTable.Decode(1157617))
                                        {
                                            if (chartData[4] == StringTable.Decode(37275))
                                            {
                                                if (chartData[5] == StringTable.Decode(1156662) || chartData[5] == StringTable.Decode(1156669) ||
                                                    chartData[5] == StringTable.Decode(1156676))
                                                {
                                                    if (chartData[6] == StringTable.Decode(1156683) || chartData[6] == StringTable.Decode(1156690) ||
                                                        chartData[6] == StringTable.Decode(1156697))
                                                    {
                                                        if (chartData[7] == StringTable.Decode(37158))
                                                        {
                                                            if (chartData[8] == StringTable.Decode(1156704) || chartData[8] == StringTable.Decode(1156711) ||
                                                                chartData[8] == StringTable.Decode(1156718))
                                                            {
                                                                if (chartData[9] == StringTable.Decode(380710) || chartData[9] == StringTable.Decode(291493) ||
                                                                    chartData[9] == StringTable.Decode(291500))
                                                                {
                                                                    // The clustered column chart type is again tested
                                                                    // last, after all the data checks.
                                                                    if (SlideColorizer.ActivePresentation.Slides[1].Shapes[2].Chart.ChartType == Microsoft.Office.Core.XlChartType.xlColumnClustered)
                                                                    {
                                                                        score++;
                                                                        // As in the first rule, a pass sets score to 1 and
                                                                        // checkValue to twice the slide count, so 5 slides
                                                                        // give the reported text "11".
                                                                        checkValue = SlideColorizer.ActivePresentation.Slides.Count + SlideColorizer.ActivePresentation.Slides.Count;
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
                        catch { }
                        // This is the same fallback as in the first rule: save, record checkValue
                        // and the path, close and quit PowerPoint, pause, then unpack and score
                        // the XML.
                        if (score == 0)
                        {
                            SlideColorizer.ActivePresentation.Save();

                            checkValue = SlideColorizer.ActivePresentation.Slides.Count + SlideColorizer.ActivePresentation.Slides.Count;

                            String presentationPath = SlideColorizer.ActivePresentation.FullName;
                            SlideColorizer.ActivePresentation.Close();
                            SlideColorizer.PowerPointApp.Quit();
                            SlideColorizer.ActivePresentation = null;
                            SlideColorizer.ActivePresentation = null;
                            System.Threading.Thread.Sleep(1000);
                            MemoryCleaner.Refresh();
                            // Batch is read only after ExtractPackage succeeds. When the unpack
                            // fails, score 0 is still reported.
                            if (DynamicCallSites.ExtractPackage(presentationPath, workFolder) &&
                                DynamicCallSites.Batch.Entries[1].Kind == 1)
                            {
                                document = DynamicCallSites.LoadXmlDocument(workFolder +
                                    StringTable.Decode(1156725) +
                                    DynamicCallSites.Batch.Entries[1].Files[1].Name);
                                // A part that fails to load ends the method with 0 and no report.
                                if (document == null)
                                {
                                    return 0;
                                }
                                // Scoring restarts from zero, and this path also counts 24 items.
                                score = 0;
                                if (DynamicCallSites.GetNodeValue(document,
                                    StringTable.Decode(1156748),
                                    StringTable.Decode(360770)) ==
                                    StringTable.Decode(27395))
                                {
                                    score++;
                                }
                                if (DynamicCallSites.GetNodeValue(document,
                                    StringTable.Decode(1156851),
                                    StringTable.Decode(360770)) ==
                                    StringTable.Decode(1156958))
                                {
                                    score++;
                                }

                                // This uses the same five-entry lookup as the first rule, with
                                // 16172 selecting the first item.
                                slideNode = DynamicCallSites.FindNode(document,
                                    StringTable.Decode(371208), StringTable.Decode(371293), StringTable.Decode(1156977), StringTable.Decode(360770), StringTable.Decode(16172));
                                if (slideNode == null)
                                {
                                    return 0;
                                }

                                // valuePrefix depends on whether AccessVersion matches the entry
                                // decoded from 1986. It is prepended to the expected values of
                                // attributes 1156988, 1157050 and 1157272 on both nodes.
                                string valuePrefix = "";
                                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                {
                                    valuePrefix = StringTable.Decode(404727);
                                }
                                else
                                {
                                    valuePrefix = StringTable.Decode(278474);
                                }
                                // The expected value is the prefix plus the 1157630 entry, where
                                // the first rule compared the bare 1157023 entry.
                                if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1156988)) ==
                                    valuePrefix + StringTable.Decode(1157630))
                                {
                                    score++;
                                }
                                // The first series name must match exactly, the same entry the
                                // live test required.
                                if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(371369)) ==
                                    StringTable.Decode(421535))
                                {
                                    score++;
                                }
                                if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157050)) ==
                                    valuePrefix + StringTable.Decode(1157575))
                                {
                                    score++;
                                }
                                if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157124)) ==
                                    StringTable.Decode(413327))
                                {
                                    score++;
                                }
                                if (DynamicCallSites.GetNodeValue(slideNode,
                                    StringTable.Decode(1157201),
                                    StringTable.Decode(360770)) ==
                                    StringTable.Decode(38012))
                                {
                                    score++;
                                }
                                if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157272)) ==
                                    valuePrefix + StringTable.Decode(1157641))
                                {
                                    score++;
                                }
                                if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157346)) ==
                                    StringTable.Decode(380700))
                                {
                                    score++;
                                }

                                childNode = DynamicCallSites.FindChildNode(slideNode,
                                    StringTable.Decode(1157423), StringTable.Decode(1157474),
                                    StringTable.Decode(1157483), StringTable.Decode(16172));
                                if (childNode == null)
                                {
                                    return 0;
                                }
                                // The category and value checks on the points follow the first
                                // rule. Only the accepted value entries for the second series'
                                // points are specific to each rule.
                                if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                    StringTable.Decode(37275))
                                {
                                    score++;
                                }
                                childNode = DynamicCallSites.FindChildNode(slideNode,
                                    StringTable.Decode(1157423), StringTable.Decode(1157474),
                                    StringTable.Decode(1157483), StringTable.Decode(16461));
                                if (childNode == null)
                                {
                                    return 0;
                                }
                                if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                    StringTable.Decode(37158))
                                {
                                    score++;
                                }
                                childNode = DynamicCallSites.FindChildNode(slideNode,
                                    StringTable.Decode(1157497), StringTable.Decode(1157474),
                                    StringTable.Decode(1157483), StringTable.Decode(16172));
                                if (childNode == null)
                                {
                                    return 0;
                                }
                                if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                    StringTable.Decode(1156669))
                                {
                                    score++;
                                }
                                childNode = DynamicCallSites.FindChildNode(slideNode,
                                    StringTable.Decode(1157497), StringTable.Decode(1157474),
                                    StringTable.Decode(1157483), StringTable.Decode(16461));
                                if (childNode == null)
                                {
                                    return 0;
                                }
                                if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                    StringTable.Decode(1156711))
                                {
                                    score++;
                                }
                                // The second item is selected with 16461. A missing node again
                                // returns 0 without reporting.
                                slideNode = DynamicCallSites.FindNode(document,
                                    StringTable.Decode(371208), StringTable.Decode(371293), StringTable.Decode(1156977), StringTable.Decode(360770), StringTable.Decode(16461));
                                if (slideNode == null)
                                {
                                    return 0;
                                }
                                // This node expects the prefix plus a different entry than the
                                // first node does for the same attribute.
                                if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1156988)) ==
                                    valuePrefix + StringTable.Decode(1157662))
                                {
                                    score++;
                                }
                                // The second series name check depends on the version. When
                                // AccessVersion matches, it is an exact match to one entry;
                                // otherwise it is a trimmed, case-insensitive match to a different
                                // entry.
                                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                                {
                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(371369)) ==
                                        StringTable.Decode(1109383))
                                    {
                                        score++;
                                    }
                                }
                                else
                                {
                                    if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(371369)).Trim().ToLower() ==
                                        StringTable.Decode(1109392).ToLower())
                                    {
                                        score++;
                                    }
                                }

                                // Attribute 1157050 expects the same prefixed entry here as on the
                                // first node.
                                if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157050)) ==
                                    valuePrefix + StringTable.Decode(1157575))
                                {
                                    score++;
                                }
                                if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157124)) ==
                                    StringTable.Decode(413327))
                                {
                                    score++;
                                }
                                if (DynamicCallSites.GetNodeValue(slideNode,
                                    StringTable.Decode(1157201),
                                    StringTable.Decode(360770)) ==
                                    StringTable.Decode(38012))
                                {
                                    score++;
                                }
                                // Prefixed like the first node's 1157272 check, but with the entry
                                // that the first rule used bare on its second node.
                                if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157272)) ==
                                    valuePrefix + StringTable.Decode(1157596))
                                {
                                    score++;
                                }
                                if (DynamicCallSites.GetAttributeValue(slideNode, StringTable.Decode(1157346)) ==
                                    StringTable.Decode(380700))
                                {
                                    score++;
                                }

                                childNode = DynamicCallSites.FindChildNode(slideNode,
                                    StringTable.Decode(1157423), StringTable.Decode(1157474),
                                    StringTable.Decode(1157483), StringTable.Decode(16172));
                                if (childNode == null)
                                {
                                    return 0;
                                }
                                if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                    StringTable.Decode(37275))
                                {
                                    score++;
                                }
                                childNode = DynamicCallSites.FindChildNode(slideNode,
                                    StringTable.Decode(1157423), StringTable.Decode(1157474),
                                    StringTable.Decode(1157483), StringTable.Decode(16461));
                                if (childNode == null)
                                {
                                    return 0;
                                }
                                if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                    StringTable.Decode(37158))
                                {
                                    score++;
                                }

                                childNode = DynamicCallSites.FindChildNode(slideNode,
                                    StringTable.Decode(1157497), StringTable.Decode(1157474),
                                    StringTable.Decode(1157483), StringTable.Decode(16172));
                                if (childNode == null)
                                {
                                    return 0;
                                }
                                // Point one of the second series again accepts only one of the
                                // three live-test entries.
                                if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                    StringTable.Decode(1156690))
                                {
                                    score++;
                                }
                                childNode = DynamicCallSites.FindChildNode(slideNode,
                                    StringTable.Decode(1157497), StringTable.Decode(1157474),
                                    StringTable.Decode(1157483), StringTable.Decode(16461));
                                if (childNode == null)
                                {
                                    return 0;
                                }
                                if (DynamicCallSites.GetAttributeValue(childNode, StringTable.Decode(1157490)) ==
                                    StringTable.Decode(291493))
                                {
                                    score++;
                                }
                                // The threshold here is 23 of 24, allowing one miss where the
                                // first rule allowed two. Reaching it collapses score to 1;
                                // otherwise the raw count is reported.
                                if (score >= 23)
                                {
                                    score = 0;
                                    score++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Neither the AccessVersion entry nor any flag matched, so the score comes
                        // from DynamicCallSites.IsTrue, as in the isModeA branch.
                        checkValue = SlideColorizer.ActivePresentation.Slides.Count + SlideColorizer.ActivePresentation.Slides.Count;
                        if (DynamicCallSites.IsTrue())
                        {
                            score++;
                        }
                    }
                    // Report receives the question number, the score, and the text of checkValue +
                    // score; 4 slides with score 1 give "9". The method returns 1 only when Report
                    // returns true.
                    if (ResultReporter.Report(questionNumber,
                        score, (checkValue + score).ToString().Trim()))
                    {
                        return 1;
                    }
                }
            }
            // Reached when no presentation is open, when ActivePresentation is null, or when
            // Report returns false.
            return 0;
        }
    }
}
