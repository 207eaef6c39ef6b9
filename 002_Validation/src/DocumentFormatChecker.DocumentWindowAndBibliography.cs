/*
 * Grades two tasks against a running Word session and returns 1 or 0 depending on what
 * ResultReporter.Report answers. CheckDocumentWindow opens a second program through LayoutManager
 * and looks for a window whose title is built around StateHolder.DocumentTitle, then checks that a
 * child control shows a version-specific text that the Word document itself does not contain.
 * CheckBibliographySources compares fields of the bibliography sources, held at application level
 * and in the active document, with version-specific values, then renames a file in
 * StateHolder.OutputFolder. Both methods read the Word objects from MissingArgs and pick their
 * expected values by StateHolder.AccessVersion.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using Microsoft.Office.Interop.Word;
using WindowScrape.Types;

namespace Validation
{
    public partial class DocumentFormatChecker
    {
        /// <summary>
        /// Scores 0 or 1 and always reports, even when the guards below fail. The process named by
        /// Decode(1085757) is closed on every path before reporting, so a later check starts
        /// without it running.
        /// </summary>
        public static Int32 CheckDocumentWindow(Int32 taskIndex)
        {
            Int32 score = 0;
            // With no open document or no active document, score stays 0 but the close and report
            // below still run.
            if (MissingArgs.WordApplication.Documents.Count > 0)
            {
                if (MissingArgs.ActiveDocument != null)
                {
                    score = 0;
                    // Only a return value of exactly 1 from OpenDocument lets the search run; any
                    // other value leaves score at 0.
                    if (LayoutManager.OpenDocument(StringTable.Decode(1085757)) == 1)
                    {
                        Int32 attempt = 0;
                        // An empty expectedText means the search is skipped and score stays 0. It
                        // stays empty when the Word document already contains the version's text,
                        // so the task only scores when that text appears in the window but not in
                        // the document.
                        String expectedText = "";
                        // The first matching AccessVersion picks the text; a version that matches
                        // none of the four falls through to the final else and its own text.
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            // Passing Missing.Value for start and end gives a range over the whole
                            // main text of the document.
                            if (!MissingArgs.ActiveDocument.Range(Missing.Value, Missing.Value).Text.Contains(StringTable.Decode(1084782)))
                            {
                                expectedText = StringTable.Decode(1084782);
                            }
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            if (!MissingArgs.ActiveDocument.Range(Missing.Value, Missing.Value).Text.Contains(StringTable.Decode(1452197)))
                            {
                                expectedText = StringTable.Decode(1452197);
                            }
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(720324))
                        {
                            if (!MissingArgs.ActiveDocument.Range(Missing.Value, Missing.Value).Text.Contains(StringTable.Decode(1404051)))
                            {
                                expectedText = StringTable.Decode(1404051);
                            }
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(2012))
                        {
                            if (!MissingArgs.ActiveDocument.Range(Missing.Value, Missing.Value).Text.Contains(StringTable.Decode(1452107)))
                            {
                                expectedText = StringTable.Decode(1452107);
                            }
                        }
                        else
                        {
                            if (!MissingArgs.ActiveDocument.Range(Missing.Value, Missing.Value).Text.Contains(StringTable.Decode(1084875)))
                            {
                                expectedText = StringTable.Decode(1084875);
                            }
                        }

                        if (expectedText != "")
                        {
                            // Up to 10 passes, and nothing here waits between them. Each pass
                            // tries up to 12 titles, two prefixes times six suffixes around
                            // DocumentTitle, in order, and keeps the first one that yields a
                            // window.
                            for (attempt = 1; attempt <= 10; attempt++)
                            {
                                HwndObject dialogWindow = HwndObject.GetWindowByTitle(StringTable.Decode(1452252) + StateHolder.DocumentTitle + StringTable.Decode(1452277));
                                // A handle of 0 means no top-level window had that exact title, so
                                // the next suffix is tried.
                                if ((Int32)dialogWindow.Hwnd == 0)
                                {
                                    dialogWindow = HwndObject.GetWindowByTitle(StringTable.Decode(1452252) + StateHolder.DocumentTitle + StringTable.Decode(1452306));
                                }
                                if ((Int32)dialogWindow.Hwnd == 0)
                                {
                                    dialogWindow = HwndObject.GetWindowByTitle(StringTable.Decode(1452252) + StateHolder.DocumentTitle + StringTable.Decode(1452347));
                                }
                                if ((Int32)dialogWindow.Hwnd == 0)
                                {
                                    dialogWindow = HwndObject.GetWindowByTitle(StringTable.Decode(1452252) + StateHolder.DocumentTitle + StringTable.Decode(1452374));
                                }
                                if ((Int32)dialogWindow.Hwnd == 0)
                                {
                                    dialogWindow = HwndObject.GetWindowByTitle(StringTable.Decode(1452252) + StateHolder.DocumentTitle + StringTable.Decode(1452403));
                                }
                                if ((Int32)dialogWindow.Hwnd == 0)
                                {
                                    dialogWindow = HwndObject.GetWindowByTitle(StringTable.Decode(1452252) + StateHolder.DocumentTitle + StringTable.Decode(1452442));
                                }
                                if ((Int32)dialogWindow.Hwnd == 0)
                                {
                                    // After the six suffixes with the first prefix fail, the same
                                    // six suffixes are retried with the second prefix.
                                    dialogWindow = HwndObject.GetWindowByTitle(StringTable.Decode(1452479) + StateHolder.DocumentTitle + StringTable.Decode(1452277));
                                }
                                if ((Int32)dialogWindow.Hwnd == 0)
                                {
                                    dialogWindow = HwndObject.GetWindowByTitle(StringTable.Decode(1452479) + StateHolder.DocumentTitle + StringTable.Decode(1452306));
                                }
                                if ((Int32)dialogWindow.Hwnd == 0)
                                {
                                    dialogWindow = HwndObject.GetWindowByTitle(StringTable.Decode(1452479) + StateHolder.DocumentTitle + StringTable.Decode(1452347));
                                }
                                if ((Int32)dialogWindow.Hwnd == 0)
                                {
                                    dialogWindow = HwndObject.GetWindowByTitle(StringTable.Decode(1452479) + StateHolder.DocumentTitle + StringTable.Decode(1452374));
                                }
                                if ((Int32)dialogWindow.Hwnd == 0)
                                {
                                    dialogWindow = HwndObject.GetWindowByTitle(StringTable.Decode(1452479) + StateHolder.DocumentTitle + StringTable.Decode(1452403));
                                }
                                if ((Int32)dialogWindow.Hwnd == 0)
                                {
                                    dialogWindow = HwndObject.GetWindowByTitle(StringTable.Decode(1452479) + StateHolder.DocumentTitle + StringTable.Decode(1452442));
                                }
                                // If all 12 titles fail in this pass, the pass ends without
                                // scoring and the loop tries again.
                                if ((Int32)dialogWindow.Hwnd != 0)
                                {
                                    // The child is looked up by the decoded name, and both sides
                                    // are lowercased, so the match ignores case. It is a substring
                                    // test, so extra text around the expected text still passes.
                                    if (dialogWindow.GetChild(StringTable.Decode(327271), null).Text.ToLower().Contains(expectedText.ToLower()))
                                    {
                                        score += 1;
                                        // Leaving at the first match keeps score at 1 and skips
                                        // the remaining passes.
                                        break;
                                    }
                                }
                            }
                            // Runs a second search through the native API when all 10 passes
                            // failed. This path uses only the first prefix's six titles.
                            if (score == 0)
                            {
                                // A null class name lets FindWindow match a window of any class,
                                // so only the title decides. The result is 0 when nothing matches.
                                Int32 windowHandle = NativeMethods.FindWindow(null, StringTable.Decode(1452252) + StateHolder.DocumentTitle + StringTable.Decode(1452277));
                                if (windowHandle == 0)
                                {
                                    windowHandle = NativeMethods.FindWindow(null, StringTable.Decode(1452252) + StateHolder.DocumentTitle + StringTable.Decode(1452306));
                                }
                                if (windowHandle == 0)
                                {
                                    windowHandle = NativeMethods.FindWindow(null, StringTable.Decode(1452252) + StateHolder.DocumentTitle + StringTable.Decode(1452347));
                                }
                                if (windowHandle == 0)
                                {
                                    windowHandle = NativeMethods.FindWindow(null, StringTable.Decode(1452252) + StateHolder.DocumentTitle + StringTable.Decode(1452374));
                                }
                                if (windowHandle == 0)
                                {
                                    windowHandle = NativeMethods.FindWindow(null, StringTable.Decode(1452252) + StateHolder.DocumentTitle + StringTable.Decode(1452403));
                                }
                                if (windowHandle == 0)
                                {
                                    windowHandle = NativeMethods.FindWindow(null, StringTable.Decode(1452252) + StateHolder.DocumentTitle + StringTable.Decode(1452442));
                                }
                                // If every FindWindow call returned 0, the child text is requested
                                // for handle 0. Any match still adds at most 1.
                                if (MaintenanceRunner.GetChildWindowText(windowHandle, StringTable.Decode(327271)).ToLower().Contains(expectedText.ToLower()))
                                {
                                    score += 1;
                                }
                            }
                        }
                    }
                }
            }
            Boolean closed = MaintenanceRunner.CloseProcess(StringTable.Decode(1085757));
            // The text passed along is six times the score, so a score of 0 sends "0" and a score
            // of 1 sends "6".
            if (ResultReporter.Report(taskIndex, score, (score + score + score + score + score + score).ToString().Trim()))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns 0 without calling Report when there is no document, no active document, or no
        /// application-level source. Otherwise it reports the score, 0 or 1, and returns 1 or 0
        /// depending on Report.
        /// </summary>
        public static Int32 CheckBibliographySources(Int32 taskIndex)
        {
            Int32 score = 0;
            if (MissingArgs.WordApplication.Documents.Count > 0)
            {
                if (MissingArgs.ActiveDocument != null)
                {
                    // Word's Sources collection is indexed from 1, so Sources[1] is the first
                    // source and Sources[2] is the second.
                    if (MissingArgs.WordApplication.Bibliography.Sources.Count >= 1)
                    {
                        // For this version only the first source is read, and only one field is
                        // compared, so a single source is enough.
                        if (StateHolder.AccessVersion == StringTable.Decode(2012))
                        {
                            if (MissingArgs.WordApplication.Bibliography.Sources[1].get_Field(StringTable.Decode(118677)) == StringTable.Decode(1452506))
                            {
                                score += 1;
                            }
                        }
                        else if (MissingArgs.WordApplication.Bibliography.Sources.Count < 2)
                        {
                            // Every branch below reads the second source: with one source none scores.
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(720324))
                        {
                            // Four nested tests, all on the second source: the same two fields
                            // must match both in the application's source list and in the active
                            // document's own list.
                            if (MissingArgs.WordApplication.Bibliography.Sources[2].get_Field(StringTable.Decode(118677)) == StringTable.Decode(1452563))
                            {
                                if (MissingArgs.WordApplication.Bibliography.Sources[2].get_Field(StringTable.Decode(488965)) == StringTable.Decode(1405630))
                                {
                                    if (MissingArgs.ActiveDocument.Bibliography.Sources[2].get_Field(StringTable.Decode(118677)) == StringTable.Decode(1452563))
                                    {
                                        if (MissingArgs.ActiveDocument.Bibliography.Sources[2].get_Field(StringTable.Decode(488965)) == StringTable.Decode(1405630))
                                        {
                                            score += 1;
                                        }
                                    }
                                }
                            }
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            // The field is lowercased and every occurrence of Decode(20656) is
                            // removed before comparing, so case and that substring don't affect
                            // the match. The active document's list gets the same treatment.
                            if (MissingArgs.WordApplication.Bibliography.Sources[2].get_Field(StringTable.Decode(118677)).ToLower().Replace(StringTable.Decode(20656), "") == StringTable.Decode(1452612))
                            {
                                if (MissingArgs.WordApplication.Bibliography.Sources[2].get_Field(StringTable.Decode(727207)) == StringTable.Decode(1452675))
                                {
                                    if (MissingArgs.ActiveDocument.Bibliography.Sources[2].get_Field(StringTable.Decode(118677)).ToLower().Replace(StringTable.Decode(20656), "") == StringTable.Decode(1452612))
                                    {
                                        if (MissingArgs.ActiveDocument.Bibliography.Sources[2].get_Field(StringTable.Decode(727207)) == StringTable.Decode(1452675))
                                        {
                                            score += 1;
                                        }
                                    }
                                }
                            }
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            // For this version only the application-level list is checked, and
                            // three fields of the second source must each match exactly.
                            if (MissingArgs.WordApplication.Bibliography.Sources[2].get_Field(StringTable.Decode(118677)) == StringTable.Decode(1452704))
                            {
                                if (MissingArgs.WordApplication.Bibliography.Sources[2].get_Field(StringTable.Decode(727186)) == StringTable.Decode(345687))
                                {
                                    if (MissingArgs.WordApplication.Bibliography.Sources[2].get_Field(StringTable.Decode(727207)) == StringTable.Decode(1451554))
                                    {
                                        score += 1;
                                    }
                                }
                            }
                        }
                        else if (MissingArgs.WordApplication.Bibliography.Sources[2].get_Field(StringTable.Decode(118677)).ToLower() == StringTable.Decode(1452771))
                        {
                            // Reached for any version not named above once the lowercased first
                            // field matches. Two further exact matches are then needed for the
                            // point.
                            if (MissingArgs.WordApplication.Bibliography.Sources[2].get_Field(StringTable.Decode(727186)) == StringTable.Decode(345687))
                            {
                                if (MissingArgs.WordApplication.Bibliography.Sources[2].get_Field(StringTable.Decode(727207)) == StringTable.Decode(1171433))
                                {
                                    score += 1;
                                }
                            }
                        }
                        // Runs after scoring on every path that got past the guards, whatever the
                        // score was.
                        try
                        {
                            // The target name is deleted first because File.Move throws if the
                            // destination already exists. Any failure in the delete or the move is
                            // swallowed, so the file handling never stops the report.
                            if (File.Exists(StateHolder.OutputFolder + StringTable.Decode(713538)))
                            {
                                StateHolder.Checks.DeleteFile(StateHolder.OutputFolder + StringTable.Decode(713607));
                                File.Move(StateHolder.OutputFolder + StringTable.Decode(713538), StateHolder.OutputFolder + StringTable.Decode(713607));
                            }
                        }
                        catch (Exception)
                        { }

                        // The score, 0 or 1, is sent as its own string, unlike the six-fold text
                        // sent by CheckDocumentWindow.
                        if (ResultReporter.Report(taskIndex, score, (score).ToString().Trim()))
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
            }
            // Reached only when one of the three guards fails, and in that case nothing is
            // reported.
            return 0;
        }
    }
}
