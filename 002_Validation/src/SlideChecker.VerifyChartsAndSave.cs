/*
 * Grades a task by checking that a chart in the open PowerPoint presentation carries an expected
 * title. It first checks through the live COM object model and, only when that finds nothing,
 * saves, closes and quits PowerPoint and reads the saved package's XML from a scratch folder. Both
 * methods reset the scratch folder, confirm a presentation is open, branch on
 * StateHolder.AccessVersion, count title matches, then pass taskIndex, the count and a digit
 * string derived from it to ResultReporter.Report. Because the fallback quits PowerPoint, the live
 * checks must run before it, and nothing after it touches the COM objects.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using System.Xml.XPath;

namespace Validation
{
    partial class SlideChecker
    {
        /// <summary>
        /// Returns 1 when ResultReporter.Report accepts the result and 0 otherwise. It also returns
        /// 0 when no presentation is open or the extracted XML cannot be loaded, and in those cases
        /// nothing is reported. matches is the count reported: each live chart-title hit, the XML
        /// fallback hit, or a true IsTrue() result when the check flags are off adds one.
        /// </summary>
        public static int VerifyChartsAndSave(int taskIndex)
        {
            String folder = "";
            // The scratch folder is a fixed subfolder of StateHolder.OutputFolder, and both
            // methods use the same one, so each run replaces what the previous run extracted.
            folder = StateHolder.OutputFolder + StringTable.Decode(258113);
            MaintenanceRunner.PrepareFolder(folder);
            // Deleting and then recreating the folder leaves it empty, so ExtractPackage starts
            // from nothing. The empty catches let a missing folder on delete, or a failed create,
            // pass silently, so such a problem only surfaces later through ExtractPackage's
            // result.
            try { Directory.Delete(folder, true); } catch (Exception ex) { }
            try { Directory.CreateDirectory(folder); } catch (Exception ex) { }

            int matches = 0;

            MSXML.DOMDocument document = null;
            
            // Both guards must hold before any slide is touched; otherwise Report is skipped and
            // the method falls through to return 0.
            if (SlideColorizer.PowerPointApp.Presentations.Count > 0)
            {
                if (SlideColorizer.ActivePresentation != null)
                {
                    // The decoded value selects which slide, shapes and expected titles apply; the
                    // else branch covers every other AccessVersion value.
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // When none of the four flags is set, no chart is inspected and the result
                        // depends only on DynamicCallSites.IsTrue().
                        if (SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled || ShadowCheckEnabled)
                        {
                            // Slides and Shapes are PowerPoint COM collections, which index from
                            // 1, so this is the ninth slide's second shape. HasChart is tested
                            // first because reading Chart on a shape without a chart fails.
                            if (SlideColorizer.ActivePresentation.Slides[9].Shapes[2].HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                            {
                                if (SlideColorizer.ActivePresentation.Slides[9].Shapes[2].Chart.ChartTitle.Caption == StringTable.Decode(421622))
                                    matches++;
                            }

                            // The two shapes are tested independently, so matches can reach 2
                            // here; with both titles matching, matches = 2 and the file fallback
                            // is skipped.
                            if (SlideColorizer.ActivePresentation.Slides[9].Shapes[3].HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                            {
                                if (SlideColorizer.ActivePresentation.Slides[9].Shapes[3].Chart.ChartTitle.Caption == StringTable.Decode(421622))
                                    matches++;
                            }

                            // The fallback inspects the saved file only when the live object model
                            // found no matching title.
                            if (matches == 0)
                            {
                                // Save must come before Close so the package on disk holds the
                                // current edits. FullName is read before closing because the
                                // presentation and application objects are gone after Close and
                                // Quit.
                                SlideColorizer.ActivePresentation.Save();
                                string fileName = SlideColorizer.ActivePresentation.FullName;
                                SlideColorizer.ActivePresentation.Close();
                                SlideColorizer.PowerPointApp.Quit();
                                // wait for file to refrence
                                System.Threading.Thread.Sleep(1000);
                                MemoryCleaner.Refresh();

                                // If extraction fails, matches stays 0 and control reaches the
                                // Report at the end of the method with that zero.
                                if (DynamicCallSites.ExtractPackage(fileName, folder))
                                {
                                    // The file is read only when this batch entry holds exactly
                                    // one file; any other count leaves matches at 0. Files is
                                    // indexed from 1, like the COM collections.
                                    if (DynamicCallSites.Batch.Entries[13].FileCount == 1)
                                    {
                                        document = DynamicCallSites.LoadXmlDocument(folder + StringTable.Decode(1156725) + DynamicCallSites.Batch.Entries[13].Files[1].Name);
                                        if (document != null)
                                        {
                                            string text = "";
                                            // The attribute is compared through
                                            // MaintenanceRunner.StrComp against the same decoded
                                            // title used in the live checks, and a result of 0
                                            // counts as a match.
                                            text = DynamicCallSites.GetAttributeValue(document, StringTable.Decode(1192177));
                                            if (MaintenanceRunner.StrComp(text, StringTable.Decode(421622), 1) == 0)
                                                ++matches;
                                        }
                                        else
                                        {
                                            // A document that fails to load ends the call with 0
                                            // without calling Report.
                                            return 0;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // IsTrue() replaces the chart checks here and contributes at most one
                            // match.
                            if (DynamicCallSites.IsTrue())
                            {
                                ++matches;
                            }
                        }
                    }
                    else
                    {
                        // This is the same enable test as the other branch with the flags in a
                        // different order, so it selects the same cases.
                        if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                        {
                            // There is no HasChart guard here: slide 15, shape 1 is read directly,
                            // and either of the two decoded titles counts as one match.
                            if (SlideColorizer.ActivePresentation.Slides[15].Shapes[1].Chart.ChartTitle.Caption == StringTable.Decode(327688)
                                || SlideColorizer.ActivePresentation.Slides[15].Shapes[1].Chart.ChartTitle.Caption == StringTable.Decode(273277))
                                matches++;

                            if (matches == 0)
                            {
                                SlideColorizer.ActivePresentation.Save();
                                string fileName = SlideColorizer.ActivePresentation.FullName;
                                SlideColorizer.ActivePresentation.Close();
                                SlideColorizer.PowerPointApp.Quit();
                                // wait for file to refrence
                                System.Threading.Thread.Sleep(1000);
                                MemoryCleaner.Refresh();

                                if (DynamicCallSites.ExtractPackage(fileName, folder))
                                {
                                    // This branch reads batch entry 7, where the first branch
                                    // reads entry 13.
                                    if (DynamicCallSites.Batch.Entries[7].FileCount == 1)
                                    {
                                        document = DynamicCallSites.LoadXmlDocument(folder + StringTable.Decode(1156725) + DynamicCallSites.Batch.Entries[7].Files[1].Name);
                                        if (document != null)
                                        {
                                            string text = "";
                                            text = DynamicCallSites.GetAttributeValue(document, StringTable.Decode(1192177));
                                            // From the file, the first title counts only when
                                            // AccessVersion also equals a second decoded value;
                                            // the second title counts regardless.
                                            if ((MaintenanceRunner.StrComp(text, StringTable.Decode(327688), 1) == 0 && StateHolder.AccessVersion == StringTable.Decode(1986))
                                                || MaintenanceRunner.StrComp(text, StringTable.Decode(273277), 1) == 0
                                                )
                                                ++matches;

                                        }
                                        else
                                        {
                                            return 0;
                                        }
                                    }
                                }

                                // This branch reports and returns on its own, so it never reaches
                                // the final Report. The third argument joins the decimal strings
                                // of 9, 8, 4, 3, 7, 2, 9 and 8 times matches: matches = 1 gives
                                // "98437298", and matches = 0 gives "00000000".
                                if (ResultReporter.Report(taskIndex, matches, (((matches + matches + matches + matches + matches + matches + matches + matches + matches).ToString()) + (((matches + matches + matches + matches + matches + matches + matches + matches).ToString())) + (((matches + matches + matches + matches).ToString())) + (((matches + matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches).ToString())) + (((matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches + matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches + matches).ToString()))).ToString().Trim()))
                                    return 1;
                                else
                                    return 0;
                            }
                        }
                        else
                        {
                            if (DynamicCallSites.IsTrue())
                            {
                                ++matches;
                            }

                        }
                    }

                    // This line is reached after the first branch's checks, after either IsTrue()
                    // path, and when the second branch's live check matched. With matches = 2 the
                    // multiples are 18, 16, 8, 6, 14, 4, 18 and 16, so the string is
                    // "1816861441816".
                    if (ResultReporter.Report(taskIndex, matches, (((matches + matches + matches + matches + matches + matches + matches + matches + matches).ToString()) + (((matches + matches + matches + matches + matches + matches + matches + matches).ToString())) + (((matches + matches + matches + matches).ToString())) + (((matches + matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches).ToString())) + (((matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches + matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches + matches).ToString()))).ToString().Trim()))
                        return 1;
                    else
                        return 0;
                }
            }
            // This is returned when PowerPoint has no presentations or no active presentation, and
            // Report is not called.
            return 0;
        }


        /// <summary>
        /// Follows the same flow as VerifyChartsAndSave, with different expected titles, batch
        /// entries and digit weights. isModeA, rather than the four flags, gates the first branch,
        /// and the file checks use plain string equality.
        /// </summary>
        public static int VerifyChartsAndSaveLegacy(int taskIndex)
        {
            String folder = "";
            folder = StateHolder.OutputFolder + StringTable.Decode(258113);
            MaintenanceRunner.PrepareFolder(folder);
            try { Directory.Delete(folder, true); } catch (Exception ex) { }
            try { Directory.CreateDirectory(folder); } catch (Exception ex) { }


            int matches = 0;

            MSXML.DOMDocument document = null;
            
            if (SlideColorizer.PowerPointApp.Presentations.Count > 0)
            {
                if (SlideColorizer.ActivePresentation != null)
                {
                    if (StateHolder.AccessVersion == StringTable.Decode(17179))
                    {
                        // When isModeA is set, this branch goes straight to IsTrue(); the chart
                        // checks run only when it is clear.
                        if (!isModeA)
                        {
                            if (SlideColorizer.ActivePresentation.Slides[9].Shapes[2].HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                            {
                                if (SlideColorizer.ActivePresentation.Slides[9].Shapes[2].Chart.ChartTitle.Caption == StringTable.Decode(151609))
                                {
                                    matches++;
                                }
                            }

                            // Unlike the method above, shape 3 is examined only when shape 2 did
                            // not match, so matches stays at most 1 here.
                            if (matches == 0 && SlideColorizer.ActivePresentation.Slides[9].Shapes[3].HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                            {
                                if (SlideColorizer.ActivePresentation.Slides[9].Shapes[3].Chart.ChartTitle.Caption == StringTable.Decode(151609))
                                    matches++;
                            }

                            if (matches == 0)
                            {
                                // The same order applies as above: save, read FullName, then close
                                // and quit before the file is read.
                                SlideColorizer.ActivePresentation.Save();
                                string fileName = SlideColorizer.ActivePresentation.FullName;
                                SlideColorizer.ActivePresentation.Close();
                                SlideColorizer.PowerPointApp.Quit();
                                // wait for file to refrence
                                System.Threading.Thread.Sleep(1000);
                                MemoryCleaner.Refresh();

                                if (DynamicCallSites.ExtractPackage(fileName, folder))
                                {
                                    if (DynamicCallSites.Batch.Entries[13].FileCount == 1)
                                    {
                                        document = DynamicCallSites.LoadXmlDocument(folder + StringTable.Decode(1156725) + DynamicCallSites.Batch.Entries[13].Files[1].Name);
                                        if (document != null)
                                        {
                                            string text = "";
                                            text = DynamicCallSites.GetAttributeValue(document, StringTable.Decode(1192177));
                                            // string.Equals is an ordinal, case-sensitive
                                            // comparison, so the attribute must equal the decoded
                                            // title exactly, unlike the StrComp used in the method
                                            // above.
                                            if (text.Equals(StringTable.Decode(151609)))
                                            {
                                                ++matches;
                                            }
                                        }
                                        else
                                        {
                                            // A load failure returns 0 without reporting, as in
                                            // the method above.
                                            return 0;
                                        }
                                    }
                                }
                                // The weights here are 3, 1, 5, 9, 7, 5, 2 and 10: matches = 1
                                // gives "315975210", and matches = 0 gives "00000000".
                                if (ResultReporter.Report(taskIndex, matches, (((matches + matches + matches).ToString()) + ((matches).ToString()) + (((matches + matches + matches + matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches + matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches).ToString())) + (((matches + matches + matches + matches + matches).ToString())) + (((matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches + matches + matches + matches).ToString()))).ToString().Trim()))
                                    return 1;
                                else
                                    return 0;
                            }
                        }
                        else
                        {
                            if (DynamicCallSites.IsTrue())
                            {
                                ++matches;
                            }
                        }
                    }
                    else
                    {
                        if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled)
                        {
                            // This branch reads slide 9, shape 2 rather than slide 15, again with
                            // no HasChart guard, and accepts either of the two decoded titles.
                            if (SlideColorizer.ActivePresentation.Slides[9].Shapes[2].Chart.ChartTitle.Caption == StringTable.Decode(230406)
                                || SlideColorizer.ActivePresentation.Slides[9].Shapes[2].Chart.ChartTitle.Caption == StringTable.Decode(230423))
                                    matches++;

                            if (matches == 0)
                            {
                                SlideColorizer.ActivePresentation.Save();
                                string fileName = SlideColorizer.ActivePresentation.FullName;
                                SlideColorizer.ActivePresentation.Close();
                                SlideColorizer.PowerPointApp.Quit();
                                // wait for file to refrence
                                System.Threading.Thread.Sleep(1000);
                                MemoryCleaner.Refresh();

                                if (DynamicCallSites.ExtractPackage(fileName, folder))
                                {
                                    // This branch reads batch entry 15, where the first branch
                                    // reads entry 13.
                                    if (DynamicCallSites.Batch.Entries[15].FileCount == 1)
                                    {
                                        document = DynamicCallSites.LoadXmlDocument(folder + StringTable.Decode(1156725) + DynamicCallSites.Batch.Entries[15].Files[1].Name);
                                        if (document != null)
                                        {
                                            string text = "";
                                            text = DynamicCallSites.GetAttributeValue(document, StringTable.Decode(1192177));
                                            // Either title counts, with no extra AccessVersion
                                            // condition as in the method above.
                                            if (text.Equals(StringTable.Decode(230406)) || text.Equals(StringTable.Decode(230423)))
                                            {
                                                ++matches;
                                            }
                                        }
                                        else
                                        {
                                            return 0;
                                        }
                                    }
                                }
                                // The digit string uses the same weights as the first branch's
                                // report, so a given matches value yields the same argument from
                                // either branch.
                                if (ResultReporter.Report(taskIndex, matches, (((matches + matches + matches).ToString()) + ((matches).ToString()) + (((matches + matches + matches + matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches + matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches).ToString())) + (((matches + matches + matches + matches + matches).ToString())) + (((matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches + matches + matches + matches).ToString()))).ToString().Trim()))
                                    return 1;
                                else
                                    return 0;
                            }
                        }
                        else
                        {
                            if (DynamicCallSites.IsTrue())
                            {
                                ++matches;
                            }

                        }
                    }

                    // This line is reached through either IsTrue() path and whenever a live chart
                    // check matched; matches can only be 0 or 1 here, giving "00000000" or
                    // "315975210".
                    if (ResultReporter.Report(taskIndex, matches, (((matches + matches + matches).ToString()) + ((matches).ToString()) + (((matches + matches + matches + matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches + matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches).ToString())) + (((matches + matches + matches + matches + matches).ToString())) + (((matches + matches).ToString())) + (((matches + matches + matches + matches + matches + matches + matches + matches + matches + matches).ToString()))).ToString().Trim()))
                        return 1;
                    else
                        return 0;
                }
            }
            // This is returned when PowerPoint has no presentations or no active presentation, and
            // nothing is reported.
            return 0;
        }

    }
}
