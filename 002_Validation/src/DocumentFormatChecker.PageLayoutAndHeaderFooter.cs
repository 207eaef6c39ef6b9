/*
 * Two Word checks each open a practice document chosen by StateHolder.AccessVersion, score it
 * against fixed formatting rules and either report a full score or print the failure text.
 * ValidatePageLayout first saves copies of the opened file to two paths, then checks orientation,
 * vertical centring and the single paragraph's size and alignment. ValidateHeaderFooter checks the
 * primary header text of section 1 and the fields in its primary footer. Both record each rule
 * through MaintenanceRunner.MarkPassed or FailMessage and share MissingArgs.ActiveDocument with
 * the helpers they call. Both also finish the same way: Locked zeroes the score, and only the
 * Kind2 or batch modes report or print.
 */
namespace Validation
{
    using Microsoft.Office.Interop.Word;
    using System;

    public partial class DocumentFormatChecker
    {
        public static int ValidatePageLayout(int taskId)
        {
            string failures = "";
            int score = 0;
            string sourceName;
            string resultName;
            // Picks the source and result file names from the access version; the two known
            // versions get their own pair and any other value falls to the third pair.
            if (StateHolder.AccessVersion == StringTable.Decode(0x7c2))
            {
                sourceName = StringTable.Decode(0x3f973);
                resultName = StringTable.Decode(0x8e3c);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(0x431b))
            {
                sourceName = StringTable.Decode(0x168883);
                resultName = StringTable.Decode(0x8e5f);
            }
            else
            {
                sourceName = StringTable.Decode(0x168894);
                resultName = StringTable.Decode(0x8e4e);
            }
            MemoryCleaner.Refresh();
            // The suffix is added only when at least one of the four output flags is set;
            // otherwise the path ends at the source name.
            if (OpenDocument(ref MissingArgs.ActiveDocument, StateHolder.BasePath2 + StringTable.Decode(0x2a0d3) + sourceName + MaintenanceRunner.Choose((UseAlternateWorkbookA || HideComments) || (IncludeNotes || CompactOutput), StringTable.Decode(0x59ab2), "")))
            {
                // Any exception from either save is swallowed, so a failed copy never stops the
                // checks below from running on the opened document.
                try
                {
                    // The first save writes a copy of the opened file under BasePath2; every other
                    // SaveAs argument is Type.Missing so Word uses its defaults.
                    object backupPath = StateHolder.BasePath2 + StringTable.Decode(0x16e591);
                    object fileFormat = System.Type.Missing;
                    object lockComments = System.Type.Missing;
                    object password = System.Type.Missing;
                    object addToRecentFiles = System.Type.Missing;
                    object writePassword = System.Type.Missing;
                    object readOnlyRecommended = System.Type.Missing;
                    object embedTrueTypeFonts = System.Type.Missing;
                    object saveNativePictureFormat = System.Type.Missing;
                    object saveFormsData = System.Type.Missing;
                    object saveAsAOCELetter = System.Type.Missing;
                    object encoding = System.Type.Missing;
                    object insertLineBreaks = System.Type.Missing;
                    object allowSubstitutions = System.Type.Missing;
                    object lineEnding = System.Type.Missing;
                    object addBiDiMarks = System.Type.Missing;
                    ((_Document)MissingArgs.ActiveDocument).SaveAs(ref backupPath, ref fileFormat, ref lockComments, ref password, ref addToRecentFiles, ref writePassword, ref readOnlyRecommended, ref embedTrueTypeFonts, ref saveNativePictureFormat, ref saveFormsData, ref saveAsAOCELetter, ref encoding, ref insertLineBreaks, ref allowSubstitutions, ref lineEnding, ref addBiDiMarks);
                    object resultPath = StateHolder.BasePath2 + StringTable.Decode(0x2a0d3) + resultName;
                    // The arguments were passed by ref to the first SaveAs, so each one is set
                    // back to Type.Missing before they are reused for the second save.
                    fileFormat = System.Type.Missing;
                    lockComments = System.Type.Missing;
                    password = System.Type.Missing;
                    addToRecentFiles = System.Type.Missing;
                    writePassword = System.Type.Missing;
                    readOnlyRecommended = System.Type.Missing;
                    embedTrueTypeFonts = System.Type.Missing;
                    saveNativePictureFormat = System.Type.Missing;
                    saveFormsData = System.Type.Missing;
                    saveAsAOCELetter = System.Type.Missing;
                    encoding = System.Type.Missing;
                    insertLineBreaks = System.Type.Missing;
                    allowSubstitutions = System.Type.Missing;
                    lineEnding = System.Type.Missing;
                    addBiDiMarks = System.Type.Missing;
                    ((_Document)MissingArgs.ActiveDocument).SaveAs(ref resultPath, ref fileFormat, ref lockComments, ref password, ref addToRecentFiles, ref writePassword, ref readOnlyRecommended, ref embedTrueTypeFonts, ref saveNativePictureFormat, ref saveFormsData, ref saveAsAOCELetter, ref encoding, ref insertLineBreaks, ref allowSubstitutions, ref lineEnding, ref addBiDiMarks);
                }
                catch
                {
                }
                bool ignoreCorruption = PrepareDocument(ref MissingArgs.ActiveDocument);
                // Each check below adds at most one point and appends one failure message when it
                // misses, so the counted score here ranges from 0 to 4.
                score = 0;
                failures = "";
                // Landscape orientation passes; with ChartType 0x2711 a page wider than it is tall
                // also passes, even if Orientation does not report landscape.
                if ((((_Document)MissingArgs.ActiveDocument).PageSetup.Orientation == WdOrientation.wdOrientLandscape) || ((StateHolder.ChartType == 0x2711) && (((_Document)MissingArgs.ActiveDocument).PageSetup.PageWidth > ((_Document)MissingArgs.ActiveDocument).PageSetup.PageHeight)))
                {
                    score++;
                    MaintenanceRunner.MarkPassed(0xac6, true, false);
                }
                else
                {
                    failures = failures + MaintenanceRunner.FailMessage(0xac6, false, false, -1);
                }
                // Under ChartType 0x2711, space before the first paragraph is accepted within 20
                // points of 175: 160 gives |160-175| = 15 and passes, 150 gives 25 and fails.
                if ((((_Document)MissingArgs.ActiveDocument).PageSetup.VerticalAlignment == WdVerticalAlignment.wdAlignVerticalCenter) || ((StateHolder.ChartType == 0x2711) && (((double) System.Math.Abs((float) (((_Document)MissingArgs.ActiveDocument).Paragraphs[1].SpaceBefore - 175f)))) < ((double) 20f)))
                {
                    score++;
                    MaintenanceRunner.MarkPassed(0x69c, true, false);
                }
                else
                {
                    failures = failures + MaintenanceRunner.FailMessage(0x69c, false, false, -1);
                }
                // The size and alignment checks run only when the body holds exactly one
                // paragraph; the paragraph-count rule itself is only marked and never adds to the
                // score.
                if (((_Document)MissingArgs.ActiveDocument).Paragraphs.Count == 1)
                {
                    MaintenanceRunner.MarkPassed(0x69f, true, false);
                    // Font size of the whole first paragraph must be at least 70 points; 72
                    // passes, 66 fails.
                    if (((double) ((_Font) ((_Document)MissingArgs.ActiveDocument).Paragraphs[1].Range.Font).Size) >= 70.0)
                    {
                        score++;
                        MaintenanceRunner.MarkPassed(0x69d, true, false);
                    }
                    else
                    {
                        failures = failures + MaintenanceRunner.FailMessage(0x69d, false, false, -1);
                    }
                    if (((_ParagraphFormat) ((_Document)MissingArgs.ActiveDocument).Paragraphs[1].Format).Alignment == WdParagraphAlignment.wdAlignParagraphCenter)
                    {
                        score++;
                        MaintenanceRunner.MarkPassed(0x69e, true, false);
                    }
                    else
                    {
                        failures = failures + MaintenanceRunner.FailMessage(0x69e, false, false, -1);
                    }
                }
                else
                {
                    // With zero or several paragraphs only the paragraph-count failure is
                    // recorded, and the size and alignment rules are neither scored nor reported.
                    failures = failures + MaintenanceRunner.FailMessage(0x69f, false, false, -1);
                }
            }
            else
            {
                // When the document cannot be opened, no checks run, the score stays 0 and the
                // failure text comes from FinalizeErrors.
                failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);
            }
            // Opens another file into the shared ActiveDocument reference, using a different
            // decoded name and the same suffix rule. The print step below receives whatever
            // document this leaves active.
            bool reopened = OpenDocument(ref MissingArgs.ActiveDocument, StateHolder.BasePath2 + StringTable.Decode(0x16e560) + MaintenanceRunner.Choose((UseAlternateWorkbookA || HideComments) || (IncludeNotes || CompactOutput), StringTable.Decode(0x59ab2), ""));
            // A locked state forces the score to 0 after all checks and also blocks the full-score
            // branch below.
            if (MissingArgs.Overrides.Locked)
            {
                score = 0;
            }
            // Outside the matching Kind2 mode and batch mode the counted score is returned at
            // once, with no report, print or session close.
            if ((StateHolder.Kind2 == StringTable.Decode(0x2ac8f)) || StateHolder.IsBatch)
            {
                // No failures and no lock means full marks. The score reported is the MaxScore of
                // the current result entry, not the counted points.
                if ((failures == "") && !MissingArgs.Overrides.Locked)
                {
                    MaintenanceRunner.CloseOfficeSessions();
                    score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    // With failures empty, the text sent is just the score as a string; a false
                    // return from Report makes the method return 0 instead.
                    if (ResultReporter.Report(taskId, score, score + failures))
                    {
                        return score;
                    }
                    return 0;
                }
                // Failures are sent through FinalizeErrors before printing. On the open-failure
                // path this runs a second time on text it already built.
                failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);
                object application = MissingArgs.WordApplication;
                object document = MissingArgs.ActiveDocument;
                // The failure text and counted score are printed before the Office sessions are
                // closed, since printing uses the application and document references.
                MaintenanceRunner.PrintDocument(ref application, ref document, failures, score, true, true);
                MaintenanceRunner.CloseOfficeSessions();
                return score;
            }
            return score;
        }

        public static int ValidateHeaderFooter(int taskId)
        {
            string failures = "";
            int score = 0;
            string sourceName;
            // Uses the same version-to-source-name choice as ValidatePageLayout but needs no
            // result name, because this check saves no copies.
            if (StateHolder.AccessVersion == StringTable.Decode(0x7c2))
            {
                sourceName = StringTable.Decode(0x3f973);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(0x431b))
            {
                sourceName = StringTable.Decode(0x168883);
            }
            else
            {
                sourceName = StringTable.Decode(0x168894);
            }
            string fieldText = "";
            MemoryCleaner.Refresh();
            if (OpenDocument(ref MissingArgs.ActiveDocument, StateHolder.BasePath2 + StringTable.Decode(0x2a0d3) + sourceName + MaintenanceRunner.Choose((UseAlternateWorkbookA || HideComments) || (IncludeNotes || CompactOutput), StringTable.Decode(0x59ab2), "")))
            {
                PrepareDocument(ref MissingArgs.ActiveDocument);
                score = 0;
                failures = "";
                // Header text is cleaned, stripped of every space and then has one decoded
                // substring replaced, so spacing differences in the header do not affect the
                // comparison below.
                fieldText = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(((_Document)MissingArgs.ActiveDocument).Sections[1].get_Headers(WdHeaderFooterIndex.wdHeaderFooterPrimary).Range.Text, false), MaintenanceRunner.Chr(0x20).ToString(), "", 1, -1, 1).Replace(StringTable.Decode(0x1665bd), StringTable.Decode(0x4064));
                // Matching ignores case. The first expected text counts only for the first
                // version, the second counts for any version and the third counts only for the
                // second version.
                if (((fieldText.ToLower() == StringTable.Decode(0x174f0a).ToLower()) && (StateHolder.AccessVersion == StringTable.Decode(0x7c2))) || (((fieldText.ToLower() == StringTable.Decode(0x174f0a).ToLower()) && (StateHolder.AccessVersion == StringTable.Decode(0x7c2))) || ((((fieldText.ToLower() == StringTable.Decode(0x174f49).ToLower()) || ((fieldText.ToLower() == StringTable.Decode(0x174f49).ToLower()) || ((fieldText.ToLower() == StringTable.Decode(0x10be03).ToLower()) && (StateHolder.AccessVersion == StringTable.Decode(0x431b)))))))))
                {
                    score++;
                    MaintenanceRunner.MarkPassed(0x6a6, true, false);
                }
                else
                {
                    failures = failures + MaintenanceRunner.FailMessage(0x6a6, false, false, -1);
                }
                // One footer field, or two under ChartType 0x2711, passes the field-count rules
                // 0x6a8 and 0x6a9; only the field-content rule 0x6a7 can then add a point.
                if ((((_Document)MissingArgs.ActiveDocument).Sections[1].get_Footers(WdHeaderFooterIndex.wdHeaderFooterPrimary).Range.Fields.Count == 1) || ((((_Document)MissingArgs.ActiveDocument).Sections[1].get_Footers(WdHeaderFooterIndex.wdHeaderFooterPrimary).Range.Fields.Count == 2) && (StateHolder.ChartType == 0x2711)))
                {
                    MaintenanceRunner.MarkPassed(0x6a8, true, true);
                    MaintenanceRunner.MarkPassed(0x6a9, true, true);
                    if (StateHolder.ChartType != 0x2711)
                    {
                        // The first field's code is cleaned and stripped of spaces, and its double
                        // quotes are replaced, before it is searched for the accepted substrings.
                        fieldText = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(((_Document)MissingArgs.ActiveDocument).Sections[1].get_Footers(WdHeaderFooterIndex.wdHeaderFooterPrimary).Range.Fields[1].Code.Text, false), MaintenanceRunner.Chr(0x20).ToString(), "", 1, -1, 1);
                        fieldText = MaintenanceRunner.Replace(fieldText, MaintenanceRunner.Chr(0x22).ToString(), StringTable.Decode(0x7d7f), 1, -1, 1);
                        // Substring containment is case-sensitive here, unlike the header check.
                        // One substring is version-free on its own, one is tied to the first
                        // version and one to the second.
                        if (((fieldText.Contains(StringTable.Decode(0x174f98)) && (StateHolder.AccessVersion == StringTable.Decode(0x7c2))) || ((fieldText.Contains(StringTable.Decode(0x174fb9)) || (fieldText.Contains(StringTable.Decode(0x174fde)) || ((fieldText.Contains(StringTable.Decode(0x175001)) && (StateHolder.AccessVersion == StringTable.Decode(0x431b))) || (StateHolder.ChartType == 0x2711)))))))
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(0x6a7, true, false);
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(0x6a7, false, false, -1);
                        }
                    }
                    else
                    {
                        // Under ChartType 0x2711 the footer must hold exactly two fields, in this
                        // order, whose raw code text equals two decoded strings exactly, with no
                        // cleaning or case folding.
                        if ((((_Document)MissingArgs.ActiveDocument).Sections[1].get_Footers(WdHeaderFooterIndex.wdHeaderFooterPrimary).Range.Fields.Count == 2) && (((_Document)MissingArgs.ActiveDocument).Sections[1].get_Footers(WdHeaderFooterIndex.wdHeaderFooterPrimary).Range.Fields[1].Code.Text == StringTable.Decode(0x1649ce)) && (((_Document)MissingArgs.ActiveDocument).Sections[1].get_Footers(WdHeaderFooterIndex.wdHeaderFooterPrimary).Range.Fields[2].Code.Text == StringTable.Decode(0x1649dc)))
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(0x6a7, true, false);
                        }
                        else
                        {
                            failures = failures + MaintenanceRunner.FailMessage(0x6a7, false, false, -1);
                        }
                    }
                }
                else if (((_Document)MissingArgs.ActiveDocument).Sections[1].get_Footers(WdHeaderFooterIndex.wdHeaderFooterPrimary).Range.Fields.Count == 0)
                {
                    MaintenanceRunner.MarkPassed(0x6a7, true, true);
                    MaintenanceRunner.MarkPassed(0x6a9, true, true);
                    failures = failures + MaintenanceRunner.FailMessage(0x6a8, false, false, -1);
                }
                else
                {
                    MaintenanceRunner.MarkPassed(0x6a7, true, true);
                    MaintenanceRunner.MarkPassed(0x6a8, true, true);
                    failures = failures + MaintenanceRunner.FailMessage(0x6a9, false, false, -1);
                }
            }
            else
            {
                failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);
            }
            // As in ValidatePageLayout, a lock zeroes the counted score of at most 2 here and
            // keeps the full-score path closed.
            if (MissingArgs.Overrides.Locked)
            {
                score = 0;
            }
            if ((StateHolder.Kind2 == StringTable.Decode(0x2ac8f)) || StateHolder.IsBatch)
            {
                if ((failures == "") && !MissingArgs.Overrides.Locked)
                {
                    MaintenanceRunner.CloseOfficeSessions();
                    // A clean run reports the entry's MaxScore in place of the counted 0 to 2
                    // points; the return value depends on whether Report succeeds.
                    score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    if (ResultReporter.Report(taskId, score, score + failures))
                    {
                        return score;
                    }
                    return 0;
                }
                failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);
                object application = MissingArgs.WordApplication;
                object document = MissingArgs.ActiveDocument;
                // No second document is opened in this method, so the print step receives the
                // document that was checked, or whatever was active if opening failed.
                MaintenanceRunner.PrintDocument(ref application, ref document, failures, score, true, true);
                MaintenanceRunner.CloseOfficeSessions();
                return score;
            }
            return score;
        }
    }
}
