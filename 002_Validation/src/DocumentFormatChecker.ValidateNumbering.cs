/*
 * Opens a submitted Word document, saves it under two other paths, then checks its first lists
 * against numbered criteria. The active document is shared through MissingArgs.ActiveDocument.
 * Each check that passes adds one point and is recorded with MarkPassed. Each check that fails
 * appends a FailMessage to an error string, and a failed parent check also fails the checks that
 * depend on it. Afterwards another document is opened, a locked override zeroes the score, and in
 * one mode or in batch runs the result is either reported as full marks or printed with its
 * errors.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Reflection;

namespace Validation
{
    public partial class DocumentFormatChecker
    {
        /// <summary>
        /// Returns the counted score, the entry's maximum score or 0, depending on the branch at
        /// the end. taskId is only used when the result is reported.
        /// </summary>
        public static int ValidateNumbering(int taskId)
        {
            // Accumulates every failure message in the order the checks run. Most messages are
            // concatenated without a separator; colour failures are followed by a newline.
            string errors = "";
            int score;
            int fontSize = 0;
            score = 0;
            // Both suffixes depend on AccessVersion: two known values each get their own pair, and
            // the final else covers any other value, including an empty one.
            string openSuffix = "";
            string copySuffix = "";
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                openSuffix = StringTable.Decode(260467);
                copySuffix = StringTable.Decode(36412);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
            {
                openSuffix = StringTable.Decode(1476739);
                copySuffix = StringTable.Decode(36447);
            }
            else
            {
                openSuffix = StringTable.Decode(1476756);
                copySuffix = StringTable.Decode(36430);
            }
            // Runs before OpenDocument, so any process setup is in place before Word is asked to
            // open the file.
            ProcessHelper.Initialize();
            // The first save-and-compare gates all the list checks. If it fails, no criterion is
            // scored and the remaining errors are filled in by FinalizeErrors.
            if (OpenDocument(ref MissingArgs.ActiveDocument, StateHolder.BasePath2 + StringTable.Decode(172243) + openSuffix + MaintenanceRunner.Choose(UseAlternateWorkbookA || HideComments || (IncludeNotes || CompactOutput), StringTable.Decode(367282), "")))
            {
                // Any exception from either SaveAs is swallowed, so a failed save never stops the
                // list checks below.
                try
                {
                    // Both saves go through the same MissingArgs.ActiveDocument object, so the
                    // second SaveAs writes that same document again under copyPath.
                    Microsoft.Office.Interop.Word.Document document = MissingArgs.ActiveDocument;
                    object savedPath = (object)(StateHolder.BasePath2 + StringTable.Decode(1500561));
                    // Every optional SaveAs parameter is passed as Missing.Value so Word applies
                    // its default. Because the COM signature takes each argument by ref, each one
                    // needs its own variable.
                    object fileFormat = Missing.Value;
                    object lockComments = Missing.Value;
                    object password = Missing.Value;
                    object addToRecentFiles = Missing.Value;
                    object writePassword = Missing.Value;
                    object readOnlyRecommended = Missing.Value;
                    object embedTrueTypeFonts = Missing.Value;
                    object saveNativePictureFormat = Missing.Value;
                    object saveFormsData = Missing.Value;
                    object saveAsAOCELetter = Missing.Value;
                    object encoding = Missing.Value;
                    object insertLineBreaks = Missing.Value;
                    object allowSubstitutions = Missing.Value;
                    object lineEnding = Missing.Value;
                    object addBiDiMarks = Missing.Value;
                    ((_Document)document).SaveAs(ref savedPath, ref fileFormat, ref lockComments, ref password, ref addToRecentFiles, ref writePassword, ref readOnlyRecommended, ref embedTrueTypeFonts, ref saveNativePictureFormat, ref saveFormsData, ref saveAsAOCELetter, ref encoding, ref insertLineBreaks, ref allowSubstitutions, ref lineEnding, ref addBiDiMarks);
                    // Refers to the same shared document as the first save; it is not a separate
                    // copy in memory.
                    Microsoft.Office.Interop.Word.Document copyDocument = MissingArgs.ActiveDocument;
                    object copyPath = (object)(StateHolder.BasePath2 + StringTable.Decode(172243) + copySuffix);
                    object copyFileFormat = Missing.Value;
                    object copyLockComments = Missing.Value;
                    object copyPassword = Missing.Value;
                    object copyAddToRecentFiles = Missing.Value;
                    object copyWritePassword = Missing.Value;
                    object copyReadOnlyRecommended = Missing.Value;
                    object copyEmbedTrueTypeFonts = Missing.Value;
                    object copySaveNativePictureFormat = Missing.Value;
                    object copySaveFormsData = Missing.Value;
                    object copySaveAsAOCELetter = Missing.Value;
                    object copyEncoding = Missing.Value;
                    object copyInsertLineBreaks = Missing.Value;
                    object copyAllowSubstitutions = Missing.Value;
                    object copyLineEnding = Missing.Value;
                    object copyAddBiDiMarks = Missing.Value;
                    ((_Document)copyDocument).SaveAs(ref copyPath, ref copyFileFormat, ref copyLockComments, ref copyPassword, ref copyAddToRecentFiles, ref copyWritePassword, ref copyReadOnlyRecommended, ref copyEmbedTrueTypeFonts, ref copySaveNativePictureFormat, ref copySaveFormsData, ref copySaveAsAOCELetter, ref copyEncoding, ref copyInsertLineBreaks, ref copyAllowSubstitutions, ref copyLineEnding, ref copyAddBiDiMarks);
                }
                catch
                {
                }
                // Runs on the active document after the saves and before any Lists collection is
                // read, so all the checks see the prepared state.
                PrepareDocument(ref MissingArgs.ActiveDocument);
                // Resets the score, the error string and the font size inside the opened branch,
                // so the checks always start from zero.
                score = 0;
                errors = "";
                fontSize = 0;
                // Word's Lists collection is 1-based. With no list at all, every criterion from
                // 1722 down to 1712 fails at once.
                if (((_Document)MissingArgs.ActiveDocument).Lists.Count >= 1)
                {
                    // Marks the list-exists criterion with different flags from the others and
                    // adds no point, so the score counts only the finer checks.
                    MaintenanceRunner.MarkPassed(1722, true, true);
                    // Because && binds tighter than ||, this is three alternatives joined by OR.
                    // First, list 1 uses simple or outline numbering, its cleaned first paragraph
                    // matches one decoded string, and AccessVersion is the first known value.
                    // Second, list 1 uses either numbering type and its trimmed first paragraph
                    // matches a second string, for any version. Third, list 1 uses simple
                    // numbering, the second string matches, and AccessVersion is the second value.
                    // All comparisons are case-insensitive.
                    if ((((_Document)MissingArgs.ActiveDocument).Lists[1].Range.ListFormat.ListType == WdListType.wdListSimpleNumbering || ((_Document)MissingArgs.ActiveDocument).Lists[1].Range.ListFormat.ListType == WdListType.wdListOutlineNumbering) && (MaintenanceRunner.CleanText(((_Document)MissingArgs.ActiveDocument).Lists[1].Range.ListParagraphs[1].Range.Text.ToString(), false).ToLower() == StringTable.Decode(1527844).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986)) || ((((_Document)MissingArgs.ActiveDocument).Lists[1].Range.ListFormat.ListType == WdListType.wdListSimpleNumbering || ((_Document)MissingArgs.ActiveDocument).Lists[1].Range.ListFormat.ListType == WdListType.wdListOutlineNumbering) && ((_Document)MissingArgs.ActiveDocument).Lists[1].Range.ListParagraphs[1].Range.Text.ToString().Trim().ToLower() == StringTable.Decode(1527855).ToLower() || ((_Document)MissingArgs.ActiveDocument).Lists[1].Range.ListFormat.ListType == WdListType.wdListSimpleNumbering && (((_Document)MissingArgs.ActiveDocument).Lists[1].Range.ListParagraphs[1].Range.Text.ToString().Trim().ToLower() == StringTable.Decode(1527855).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179))))
                    {
                        ++score;
                        MaintenanceRunner.MarkPassed(1713, true, false);
                        // The paragraph count must be exactly 12, and it is only checked after the
                        // type and text check passes. Otherwise 1712 fails together with 1713.
                        if (((_Document)MissingArgs.ActiveDocument).Lists[1].ListParagraphs.Count == 12)
                        {
                            ++score;
                            MaintenanceRunner.MarkPassed(1712, true, false);
                        }
                        else
                            errors += MaintenanceRunner.FailMessage(1712, false, false, -1);
                    }
                    else
                    {
                        // Criterion 1712 depends on 1713, so both fail together.
                        errors += MaintenanceRunner.FailMessage(1713, false, false, -1);
                        errors += MaintenanceRunner.FailMessage(1712, false, false, -1);
                    }
                    // With exactly one list, this block is skipped entirely, and criteria 1714 to
                    // 1717 get neither a pass nor a message.
                    if (((_Document)MissingArgs.ActiveDocument).Lists.Count >= 2)
                    {
                        // List 2 passes as a bullet list. It also passes as outline numbering, but
                        // only when ChartType equals 10001.
                        if (((_Document)MissingArgs.ActiveDocument).Lists[2].Range.ListFormat.ListType == WdListType.wdListBullet || StateHolder.ChartType == 10001 && ((_Document)MissingArgs.ActiveDocument).Lists[2].Range.ListFormat.ListType == WdListType.wdListOutlineNumbering)
                        {
                            ++score;
                            MaintenanceRunner.MarkPassed(1717, true, false);
                            // Paragraph count must be exactly 4. A mismatch fails only 1714; the
                            // colour and size checks still run.
                            if (((_Document)MissingArgs.ActiveDocument).Lists[2].ListParagraphs.Count == 4)
                            {
                                ++score;
                                MaintenanceRunner.MarkPassed(1714, true, false);
                            }
                            else
                                errors += MaintenanceRunner.FailMessage(1714, false, false, -1);
                            // Reads the font of level 1 of list 2's list template, not the
                            // paragraph text. The colour is cast to int and must equal one of two
                            // accepted values.
                            if ((int)((_Font)((_Document)MissingArgs.ActiveDocument).Lists[2].Range.ListFormat.ListTemplate.ListLevels[1].Font).Color == 16711680 || (int)((_Font)((_Document)MissingArgs.ActiveDocument).Lists[2].Range.ListFormat.ListTemplate.ListLevels[1].Font).Color == 12611584)
                            {
                                ++score;
                                MaintenanceRunner.MarkPassed(1715, true, false);
                            }
                            else
                            {
                                // AddDetail fills the expected and actual colour names into the
                                // message before FailMessage reads it. Each colour error is
                                // followed by a newline.
                                string colorMessage = "";
                                // The expected colour shown in the message is named from the first
                                // accepted value only, even though the second value also passes.
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), MaintenanceRunner.ColorName(16711680, false));
                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), MaintenanceRunner.ColorName((int)((_Font)((_Document)MissingArgs.ActiveDocument).Lists[2].Range.ListFormat.ListTemplate.ListLevels[1].Font).Color, false));
                                colorMessage = MaintenanceRunner.FailMessage(1715, true, false, -1);
                                errors = errors + colorMessage + Environment.NewLine;
                            }
                            // Exact comparison with 16.0, so for example 16.5 or 15.5 fails.
                            if ((double)((_Font)((_Document)MissingArgs.ActiveDocument).Lists[2].Range.ListFormat.ListTemplate.ListLevels[1].Font).Size == 16.0)
                            {
                                ++score;
                                MaintenanceRunner.MarkPassed(1716, true, false);
                            }
                            else
                            {
                                // The cast to int truncates, so a size of 12.5 is reported as 12.
                                // Any value at or above 999999 is reported as 10 instead.
                                fontSize = (int)((_Font)((_Document)MissingArgs.ActiveDocument).Lists[2].Range.ListFormat.ListTemplate.ListLevels[1].Font).Size;
                                if (fontSize >= 999999)
                                    fontSize = 10;
                                // Only the actual size is added as detail here; no expected value
                                // is passed, unlike the colour message.
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), fontSize.ToString());
                                errors += MaintenanceRunner.FailMessage(1716, true, false, -1);
                            }
                        }
                        else
                        {
                            // All four list-2 criteria fail when the list type is wrong, in
                            // descending order.
                            errors += MaintenanceRunner.FailMessage(1717, false, false, -1);
                            errors += MaintenanceRunner.FailMessage(1716, false, false, -1);
                            errors += MaintenanceRunner.FailMessage(1715, false, false, -1);
                            errors += MaintenanceRunner.FailMessage(1714, false, false, -1);
                        }
                    }
                    // This branch handles exactly three lists. Any other count, including one or
                    // two lists, goes to the else branch below.
                    if (((_Document)MissingArgs.ActiveDocument).Lists.Count >= 3 && ((_Document)MissingArgs.ActiveDocument).Lists.Count < 4)
                    {
                        if (((_Document)MissingArgs.ActiveDocument).Lists[3].Range.ListFormat.ListType == WdListType.wdListOutlineNumbering || ((_Document)MissingArgs.ActiveDocument).Lists[3].Range.ListFormat.ListType == WdListType.wdListSimpleNumbering)
                        {
                            ++score;
                            MaintenanceRunner.MarkPassed(1721, true, false);
                            // The third list must hold all seven items. If it does not, only 1720
                            // fails, and the level and style checks (1718, 1719) get no message.
                            if (((_Document)MissingArgs.ActiveDocument).Lists[3].ListParagraphs.Count == 7)
                            {
                                ++score;
                                MaintenanceRunner.MarkPassed(1720, true, false);
                                // Paragraphs 2 and 3 must be at level 2, and paragraphs 1, 4 and 5
                                // at level 1. Paragraphs 6 and 7 are not checked.
                                if (((_Document)MissingArgs.ActiveDocument).Lists[3].ListParagraphs[2].Range.ListFormat.ListLevelNumber == 2 && ((_Document)MissingArgs.ActiveDocument).Lists[3].ListParagraphs[3].Range.ListFormat.ListLevelNumber == 2 && (((_Document)MissingArgs.ActiveDocument).Lists[3].ListParagraphs[1].Range.ListFormat.ListLevelNumber == 1 && ((_Document)MissingArgs.ActiveDocument).Lists[3].ListParagraphs[4].Range.ListFormat.ListLevelNumber == 1) && ((_Document)MissingArgs.ActiveDocument).Lists[3].ListParagraphs[5].Range.ListFormat.ListLevelNumber == 1)
                                {
                                    ++score;
                                    MaintenanceRunner.MarkPassed(1718, true, false);
                                }
                                else
                                    errors += MaintenanceRunner.FailMessage(1718, false, false, -1);
                                // Level 1 of the template must use uppercase letters and level 2
                                // lowercase roman numerals. This is checked on the template, not
                                // on each paragraph.
                                if (((_Document)MissingArgs.ActiveDocument).Lists[3].Range.ListFormat.ListTemplate.ListLevels[1].NumberStyle == WdListNumberStyle.wdListNumberStyleUppercaseLetter && ((_Document)MissingArgs.ActiveDocument).Lists[3].Range.ListFormat.ListTemplate.ListLevels[2].NumberStyle == WdListNumberStyle.wdListNumberStyleLowercaseRoman)
                                {
                                    ++score;
                                    MaintenanceRunner.MarkPassed(1719, true, false);
                                }
                                else
                                    errors += MaintenanceRunner.FailMessage(1719, false, false, -1);
                            }
                            else
                                errors += MaintenanceRunner.FailMessage(1720, false, false, -1);
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(1721, false, false, -1);
                            errors += MaintenanceRunner.FailMessage(1720, false, false, -1);
                            errors += MaintenanceRunner.FailMessage(1719, false, false, -1);
                            errors += MaintenanceRunner.FailMessage(1718, false, false, -1);
                        }
                    }
                    else
                    {
                        // Reached with fewer than three lists or with four or more. When fewer
                        // than three exist, indexing Lists[3] throws, and the catch records the
                        // four failures.
                        try
                        {
                            if (((_Document)MissingArgs.ActiveDocument).Lists[3].Range.ListFormat.ListType == WdListType.wdListOutlineNumbering || ((_Document)MissingArgs.ActiveDocument).Lists[3].Range.ListFormat.ListType == WdListType.wdListSimpleNumbering)
                            {
                                ++score;
                                MaintenanceRunner.MarkPassed(1721, true, false);
                                // In this layout the seven items are split across two lists: five
                                // in list 3 and two in list 4. Either count being wrong fails 1720
                                // alone.
                                if (((_Document)MissingArgs.ActiveDocument).Lists[3].ListParagraphs.Count == 5)
                                {
                                    if (((_Document)MissingArgs.ActiveDocument).Lists[4].ListParagraphs.Count == 2)
                                    {
                                        ++score;
                                        MaintenanceRunner.MarkPassed(1720, true, false);
                                        // List 3 paragraphs 1, 2 and 4 must be at level 1, and
                                        // both paragraphs of list 4 at level 2. List 3's
                                        // paragraphs 3 and 5 are not checked.
                                        if (((_Document)MissingArgs.ActiveDocument).Lists[3].ListParagraphs[2].Range.ListFormat.ListLevelNumber == 1 && ((_Document)MissingArgs.ActiveDocument).Lists[4].ListParagraphs[1].Range.ListFormat.ListLevelNumber == 2 && (((_Document)MissingArgs.ActiveDocument).Lists[4].ListParagraphs[2].Range.ListFormat.ListLevelNumber == 2 && ((_Document)MissingArgs.ActiveDocument).Lists[3].ListParagraphs[1].Range.ListFormat.ListLevelNumber == 1) && ((_Document)MissingArgs.ActiveDocument).Lists[3].ListParagraphs[4].Range.ListFormat.ListLevelNumber == 1)
                                        {
                                            ++score;
                                            MaintenanceRunner.MarkPassed(1718, true, false);
                                        }
                                        else
                                            errors += MaintenanceRunner.FailMessage(1718, false, false, -1);
                                        // Here the number style is judged by the rendered
                                        // ListString of each list's range, compared with two
                                        // decoded strings, rather than by the template's
                                        // NumberStyle as in the three-list branch.
                                        if (((_Document)MissingArgs.ActiveDocument).Lists[4].Range.ListFormat.ListString.ToString() == StringTable.Decode(1527868) && ((_Document)MissingArgs.ActiveDocument).Lists[3].Range.ListFormat.ListString.ToString() == StringTable.Decode(1527873))
                                        {
                                            ++score;
                                            MaintenanceRunner.MarkPassed(1719, true, false);
                                        }
                                        else
                                            errors += MaintenanceRunner.FailMessage(1719, false, false, -1);
                                    }
                                    else
                                        errors += MaintenanceRunner.FailMessage(1720, false, false, -1);
                                }
                                else
                                    errors += MaintenanceRunner.FailMessage(1720, false, false, -1);
                            }
                            else
                            {
                                // A wrong type for list 3 fails all four dependent criteria, just
                                // like the three-list branch.
                                errors += MaintenanceRunner.FailMessage(1721, false, false, -1);
                                errors += MaintenanceRunner.FailMessage(1720, false, false, -1);
                                errors += MaintenanceRunner.FailMessage(1719, false, false, -1);
                                errors += MaintenanceRunner.FailMessage(1718, false, false, -1);
                            }
                        }
                        catch
                        {
                            // This catch also fires if an exception occurs partway through, after
                            // some points or messages have already been added in the try block.
                            errors += MaintenanceRunner.FailMessage(1721, false, false, -1);
                            errors += MaintenanceRunner.FailMessage(1720, false, false, -1);
                            errors += MaintenanceRunner.FailMessage(1719, false, false, -1);
                            errors += MaintenanceRunner.FailMessage(1718, false, false, -1);
                        }
                    }
                }
                else
                {
                    // With no list present, all eleven criteria are reported, from 1722 down to
                    // 1712.
                    errors += MaintenanceRunner.FailMessage(1722, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(1721, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(1720, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(1719, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(1718, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(1717, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(1716, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(1715, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(1714, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(1713, false, false, -1);
                    errors += MaintenanceRunner.FailMessage(1712, false, false, -1);
                }
            }
            else
                errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
            // Opens the document named by another decoded path, using the same conditional suffix
            // as the first open. This happens whether or not the checks ran.
            bool reopened = OpenDocument(ref MissingArgs.ActiveDocument, StateHolder.BasePath2 + StringTable.Decode(1500512) + MaintenanceRunner.Choose(UseAlternateWorkbookA || HideComments || (IncludeNotes || CompactOutput), StringTable.Decode(367282), ""));
            // A locked override forces the score to zero after all the checks, whatever passed.
            if (MissingArgs.Overrides.Locked)
                score = 0;
            // Outside this mode and outside batch runs, the counted score is returned without
            // being reported or printed.
            if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
            {
                // Full marks are only given when no message was added at all and the run is not
                // locked.
                if (errors == "" && !MissingArgs.Overrides.Locked)
                {
                    MaintenanceRunner.CloseOfficeSessions();
                    // The counted points are replaced by MaxScore from the entry at ResultIndex.
                    // For example, eight passes out of a maximum of ten still returns ten.
                    score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    // The reported text is the score followed by the (empty) error string. If
                    // Report returns false, the method returns 0 instead of the score.
                    if (ResultReporter.Report(taskId, score, score.ToString() + errors))
                        return score;
                    return 0;
                }
                // When errors exist, they are finalized first, then printed together with the
                // score through the Word application and document, and the sessions are closed
                // before returning.
                errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
                object application = MissingArgs.WordApplication;
                object doc = MissingArgs.ActiveDocument;
                MaintenanceRunner.PrintDocument(ref application, ref doc, errors, score, true, true);
                MaintenanceRunner.CloseOfficeSessions();
                return score;
            }
            return score;
        }
    }
}
