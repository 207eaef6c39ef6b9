/*
 * Grades the character formatting of a Word document and returns a score. The variant in
 * StateHolder.AccessVersion picks which file is opened and which copy path is used. The opened
 * document is saved under two paths and passed to PrepareDocument. Three check groups then run
 * against it, and each group first locates a paragraph by its text, then tests font properties of
 * words at fixed positions. A passed check adds a point and calls MarkPassed, and a failed one
 * appends its FailMessage to errors. A second document is then opened, and in batch or
 * matching-kind mode the result is either reported at full score or printed with the failures.
 */
using System;
using Microsoft.Office.Interop.Word;

namespace Validation {
public partial class DocumentFormatChecker
{
    /// <summary>
    /// taskIndex is used only when the result is handed to ResultReporter.Report; every other step
    /// works on shared state in StateHolder and MissingArgs.
    /// </summary>
    public static int CheckFormatting(int taskIndex)
    {
      string errors = "";
      int score = 0;
      int paragraphIndex;
      bool found;
      string openSuffix = "";
      string copySuffix = "";
      // Three branches set the suffix pair. Any AccessVersion that matches neither tested value
      // gets the third pair, so openSuffix and copySuffix are always set before use.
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
      // The path is BasePath2, a fixed segment, openSuffix, then either an extra decoded segment
      // or "" from Choose. The whole grading body runs only when OpenDocument returns true;
      // otherwise control goes to the else branch near the end and score stays 0.
      if (OpenDocument(ref MissingArgs.ActiveDocument, StateHolder.BasePath2 + StringTable.Decode(172243) + openSuffix + MaintenanceRunner.Choose(UseAlternateWorkbookA || HideComments || (IncludeNotes || CompactOutput), StringTable.Decode(367282), "")))
      {
        // Any exception from either SaveAs is swallowed by the empty catch, so grading continues
        // whether or not the copies were written.
        try
        {
          Document document = MissingArgs.ActiveDocument;
          object savedPath = StateHolder.BasePath2 + StringTable.Decode(1500561);
          // Interop SaveAs takes every optional parameter by ref, so each needs its own object
          // local. Type.Missing tells Word to use its default for that parameter.
          object fileFormat = Type.Missing;
          object lockComments = Type.Missing;
          object password = Type.Missing;
          object addToRecentFiles = Type.Missing;
          object writePassword = Type.Missing;
          object readOnlyRecommended = Type.Missing;
          object embedTrueTypeFonts = Type.Missing;
          object saveNativePictureFormat = Type.Missing;
          object saveFormsData = Type.Missing;
          object saveAsAOCELetter = Type.Missing;
          object encoding = Type.Missing;
          object insertLineBreaks = Type.Missing;
          object allowSubstitutions = Type.Missing;
          object lineEnding = Type.Missing;
          object addBiDiMarks = Type.Missing;
          document.SaveAs(ref savedPath, ref fileFormat, ref lockComments, ref password, ref addToRecentFiles, ref writePassword, ref readOnlyRecommended, ref embedTrueTypeFonts, ref saveNativePictureFormat, ref saveFormsData, ref saveAsAOCELetter, ref encoding, ref insertLineBreaks, ref allowSubstitutions, ref lineEnding, ref addBiDiMarks);
          // copyDocument is the same ActiveDocument. After the first SaveAs, Word treats the
          // document as the file at savedPath, and this second SaveAs writes it again to copyPath.
          Document copyDocument = MissingArgs.ActiveDocument;
          object copyPath = StateHolder.BasePath2 + StringTable.Decode(172243) + copySuffix;
          object copyFileFormat = Type.Missing;
          object copyLockComments = Type.Missing;
          object copyPassword = Type.Missing;
          object copyAddToRecentFiles = Type.Missing;
          object copyWritePassword = Type.Missing;
          object copyReadOnlyRecommended = Type.Missing;
          object copyEmbedTrueTypeFonts = Type.Missing;
          object copySaveNativePictureFormat = Type.Missing;
          object copySaveFormsData = Type.Missing;
          object copySaveAsAOCELetter = Type.Missing;
          object copyEncoding = Type.Missing;
          object copyInsertLineBreaks = Type.Missing;
          object copyAllowSubstitutions = Type.Missing;
          object copyLineEnding = Type.Missing;
          object copyAddBiDiMarks = Type.Missing;
          copyDocument.SaveAs(ref copyPath, ref copyFileFormat, ref copyLockComments, ref copyPassword, ref copyAddToRecentFiles, ref copyWritePassword, ref copyReadOnlyRecommended, ref copyEmbedTrueTypeFonts, ref copySaveNativePictureFormat, ref copySaveFormsData, ref copySaveAsAOCELetter, ref copyEncoding, ref copyInsertLineBreaks, ref copyAllowSubstitutions, ref copyLineEnding, ref copyAddBiDiMarks);
        }
        catch
        {
        }
        // Every check below reads MissingArgs.ActiveDocument, so it must stay the prepared
        // document until grading ends.
        PrepareDocument(ref MissingArgs.ActiveDocument);
        // score and errors are reset here, so only the three check groups below contribute to
        // them.
        score = 0;
        errors = "";
        string paragraphText = "";
        found = false;
        // paragraphIndex is 1-based, like Word's Paragraphs collection. It is reused after the loop: when found
        // is true, paragraphIndex still holds the matching paragraph because the loop breaks before
        // incrementing. An empty document skips the loop, so found stays false.
        for (paragraphIndex = 1; paragraphIndex <= ((_Document) MissingArgs.ActiveDocument).Paragraphs.Count; ++paragraphIndex)
        {
          // Each paragraph's Range.Text goes through CleanText, and then Replace is called with
          // Chr(32) and "". Both sides are lower-cased before comparing, so letter case never
          // matters.
          paragraphText = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Text.ToString(), false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
          if (paragraphText.ToLower() == StringTable.Decode(1125201).ToLower())
          {
            found = true;
            break;
          }
          else if (StateHolder.AccessVersion == StringTable.Decode(17179))
          {
            if (paragraphText.ToLower() == StringTable.Decode(729849).ToLower())
            {
              found = true;
              break;
            }
          }
        }
        // Group one uses check ids 1581 (paragraph found), 1578 (font name), 1579 (size) and 1580
        // (color). Finding the paragraph is marked passed but adds no point, so this group gives
        // at most 3.
        if (found)
        {
          MaintenanceRunner.MarkPassed(1581, true, false);
          // Words[1] is the first word of the matched paragraph. Its font name is compared to the
          // expected name case-insensitively.
          if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[1].Font).Name.ToString().ToLower() == StringTable.Decode(133709).ToLower())
          {
            ++score;
            MaintenanceRunner.MarkPassed(1578, true, false);
          }
          else
          {
            // On a mismatch, the actual font name read from the document goes to AddDetail before
            // the failure message is appended.
            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), ((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[1].Font).Name.ToString());
            errors += MaintenanceRunner.FailMessage(1578, true, false, -1);
          }
          // Outside variant 17179, the second word must be exactly 20 points; in 17179, the first
          // word must be 48. Font.Size returns wdUndefined for a word with mixed sizes, so such a
          // word fails.
          if (StateHolder.AccessVersion != StringTable.Decode(17179))
          {
            if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[2].Font).Size == 20.0)
            {
              ++score;
              MaintenanceRunner.MarkPassed(1579, true, false);
            }
            else
            {
              MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), ((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[2].Font).Size.ToString());
              errors += MaintenanceRunner.FailMessage(1579, true, false, -1);
            }
          }
          else if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[1].Font).Size == 48.0)
          {
            ++score;
            MaintenanceRunner.MarkPassed(1579, true, false);
          }
          else
          {
            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), ((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[1].Font).Size.ToString());
            errors += MaintenanceRunner.FailMessage(1579, true, false, -1);
          }
          if (StateHolder.AccessVersion != StringTable.Decode(17179))
          {
            // Either of two Color values is accepted. The cast to int is needed because Font.Color
            // is a WdColor enum.
            if ((int) ((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[3].Font).Color == 16711680 || (int) ((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[3].Font).Color == 12611584)
            {
              ++score;
              MaintenanceRunner.MarkPassed(1580, true, false);
            }
            else
            {
              // The first detail carries the first accepted color, converted by ColorName; the
              // second carries the color actually found.
              MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), MaintenanceRunner.ColorName(16711680, false));
              MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), MaintenanceRunner.ColorName((int) ((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[3].Font).Color, false));
              string failMessage = MaintenanceRunner.FailMessage(1580, true, false, -1);
              // Color failures append Environment.NewLine after the message, while the other
              // checks append the message alone.
              errors = errors + failMessage + Environment.NewLine;
            }
          }
          else if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[2].Range.Words[3].Font).ColorIndex == WdColorIndex.wdRed)
          {
            ++score;
            MaintenanceRunner.MarkPassed(1580, true, false);
          }
          else
          {
            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), MaintenanceRunner.ColorName(-16776961, false));
            MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), MaintenanceRunner.ColorName((int) ((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[2].Range.Words[3].Font).Color, false));
            string failMessage = MaintenanceRunner.FailMessage(1580, true, false, -1);
            errors = errors + failMessage + Environment.NewLine;
          }
        }
        else
        {
          errors += MaintenanceRunner.FailMessage(1581, false, false, -1);
          errors += MaintenanceRunner.FailMessage(1580, false, false, -1);
          errors += MaintenanceRunner.FailMessage(1579, false, false, -1);
          errors += MaintenanceRunner.FailMessage(1578, false, false, -1);
        }
        // Group two scans again from paragraph 1; found must be reset, or the previous group's
        // result would carry over.
        found = false;
        for (paragraphIndex = 1; paragraphIndex <= ((_Document) MissingArgs.ActiveDocument).Paragraphs.Count; ++paragraphIndex)
        {
          paragraphText = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Text.ToString(), false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
          // Because && binds tighter than ||, the first text counts only in variant 1986 and the
          // other two count in any variant. In variant 17179 the condition holds for paragraph 1,
          // so the checks below read fixed paragraph 3 instead of paragraphIndex.
          if (paragraphText.ToLower() == StringTable.Decode(1125270).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986) || paragraphText.ToLower() == StringTable.Decode(1125526).ToLower() || paragraphText.ToLower() == StringTable.Decode(1125782).ToLower() || StateHolder.AccessVersion == StringTable.Decode(17179))
          {
            found = true;
            break;
          }
        }
        if (found)
        {
          // Group two uses ids 1584 (found, no point), 1582 (bold) and 1583 (highlight), for at
          // most 2 points.
          MaintenanceRunner.MarkPassed(1584, true, false);
          if (StateHolder.AccessVersion != StringTable.Decode(17179))
          {
            // Font.Bold is nonzero both for fully bold text and for mixed text (wdUndefined), so a
            // partly bold first word also passes.
            if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[1].Font).Bold != 0)
            {
              ++score;
              MaintenanceRunner.MarkPassed(1582, true, false);
            }
            else
              errors += MaintenanceRunner.FailMessage(1582, false, false, -1);
          }
          else
          {
            // Every word of paragraph 3 is scanned, and wordFound is set when a bold word's
            // trimmed text equals the expected word. Trim is needed because Word's word text
            // includes its trailing space.
            bool wordFound = false;
            for (int index = 1; index <= ((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words.Count; ++index)
            {
              if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words[index].Font).Bold != 0 && ((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words[index].Text.Trim() == StringTable.Decode(1126212))
                wordFound = true;
            }
            if (wordFound)
            {
              ++score;
              MaintenanceRunner.MarkPassed(1582, true, false);
            }
            else
              errors += MaintenanceRunner.FailMessage(1582, false, false, -1);
          }
          if (StateHolder.AccessVersion != StringTable.Decode(17179))
          {
            // Highlight on either word 13 or word 16 passes. Word counts punctuation as separate
            // words, so these positions depend on the exact paragraph text.
            if (((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[13].HighlightColorIndex == WdColorIndex.wdYellow || ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[16].HighlightColorIndex == WdColorIndex.wdYellow)
            {
              ++score;
              MaintenanceRunner.MarkPassed(1583, true, false);
            }
            else
              errors += MaintenanceRunner.FailMessage(1583, false, false, -1);
          }
          else
          {
            // The same scan as the bold check, but it requires a yellow highlight on the expected
            // word.
            bool wordFound = false;
            for (int index = 1; index <= ((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words.Count; ++index)
            {
              if (((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words[index].Text.Trim() == StringTable.Decode(1126223) && ((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words[index].HighlightColorIndex == WdColorIndex.wdYellow)
                wordFound = true;
            }
            if (wordFound)
            {
              ++score;
              MaintenanceRunner.MarkPassed(1583, true, false);
            }
            else
              errors += MaintenanceRunner.FailMessage(1583, false, false, -1);
          }
        }
        else
        {
          errors += MaintenanceRunner.FailMessage(1584, false, false, -1);
          errors += MaintenanceRunner.FailMessage(1583, false, false, -1);
          errors += MaintenanceRunner.FailMessage(1582, false, false, -1);
        }
        // Group three uses ids 2500 (found, no point), 1585 italic, 1586 small caps, 1587
        // subscript, 1588 superscript, 1589 single underline and 1590 double underline, for at
        // most 6 points. Across all groups the maximum is 3 + 2 + 6 = 11.
        found = false;
        for (paragraphIndex = 1; paragraphIndex <= ((_Document) MissingArgs.ActiveDocument).Paragraphs.Count; ++paragraphIndex)
        {
          paragraphText = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Text.ToString(), false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
          // Precedence again: the first two texts count only in variant 1986, the third in any
          // variant, and variant 17179 matches at paragraph 1.
          if ((paragraphText.ToLower() == StringTable.Decode(1126236).ToLower() || paragraphText.ToLower() == StringTable.Decode(1126530).ToLower()) && StateHolder.AccessVersion == StringTable.Decode(1986) || paragraphText.ToLower() == StringTable.Decode(1126824).ToLower() || StateHolder.AccessVersion == StringTable.Decode(17179))
          {
            found = true;
            break;
          }
        }
        if (found)
        {
          MaintenanceRunner.MarkPassed(2500, true, false);
          if (StateHolder.AccessVersion != StringTable.Decode(17179))
          {
            if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[1].Font).Italic != 0)
            {
              ++score;
              MaintenanceRunner.MarkPassed(1585, true, false);
            }
            else
              errors += MaintenanceRunner.FailMessage(1585, false, false, -1);
          }
          else
          {
            // Italic is checked by scanning paragraph 3 for the expected word, in the same way as
            // the bold scan.
            bool wordFound = false;
            for (int index = 1; index <= ((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words.Count; ++index)
            {
              if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words[index].Font).Italic != 0 && ((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words[index].Text.Trim() == StringTable.Decode(1127246))
                wordFound = true;
            }
            if (wordFound)
            {
              ++score;
              MaintenanceRunner.MarkPassed(1585, true, false);
            }
            else
              errors += MaintenanceRunner.FailMessage(1585, false, false, -1);
          }
          if (StateHolder.AccessVersion != StringTable.Decode(17179))
          {
            // Outside 17179, word 10 counts only in variant 1986 and word 8 counts in any variant.
            // A ChartType of 10001 passes the check without reading any formatting.
            if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[10].Font).SmallCaps != 0 && StateHolder.AccessVersion == StringTable.Decode(1986) || ((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[8].Font).SmallCaps != 0 || StateHolder.ChartType == 10001)
            {
              ++score;
              MaintenanceRunner.MarkPassed(1586, true, false);
            }
            else
              errors += MaintenanceRunner.FailMessage(1586, false, false, -1);
          }
          else
          {
            // In variant 17179 small caps is read from word 57 of paragraph 3.
            if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words[57].Font).SmallCaps != 0 && StateHolder.AccessVersion == StringTable.Decode(17179))
            {
              ++score;
              MaintenanceRunner.MarkPassed(1586, true, false);
            }
            else
              errors += MaintenanceRunner.FailMessage(1586, false, false, -1);
          }
          if (StateHolder.AccessVersion != StringTable.Decode(17179))
          {
            // Subscript is read from word 27 only in variant 1986, or from word 28 in any
            // non-17179 variant. In variant 17179, word 74 of paragraph 3 is used.
            if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[27].Font).Subscript != 0 && StateHolder.AccessVersion == StringTable.Decode(1986) || ((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[28].Font).Subscript != 0)
            {
              ++score;
              MaintenanceRunner.MarkPassed(1587, true, false);
            }
            else
              errors += MaintenanceRunner.FailMessage(1587, false, false, -1);
          }
          else if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words[74].Font).Subscript != 0)
          {
            ++score;
            MaintenanceRunner.MarkPassed(1587, true, false);
          }
          else
            errors += MaintenanceRunner.FailMessage(1587, false, false, -1);
          if (StateHolder.AccessVersion != StringTable.Decode(17179))
          {
            // Superscript reads the word after the subscript word: 28 in variant 1986, or 29
            // otherwise. In variant 17179 it reads word 75, right after 74.
            if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[28].Font).Superscript != 0 && StateHolder.AccessVersion == StringTable.Decode(1986) || ((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[29].Font).Superscript != 0)
            {
              ++score;
              MaintenanceRunner.MarkPassed(1588, true, false);
            }
            else
              errors += MaintenanceRunner.FailMessage(1588, false, false, -1);
          }
          else if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words[75].Font).Superscript != 0)
          {
            ++score;
            MaintenanceRunner.MarkPassed(1588, true, false);
          }
          else
            errors += MaintenanceRunner.FailMessage(1588, false, false, -1);
          if (StateHolder.AccessVersion != StringTable.Decode(17179))
          {
            // Underline must equal wdUnderlineSingle exactly, so any other underline style fails.
            // The words checked are 30 (variant 1986 only) or 18, and 62 of paragraph 3 in variant
            // 17179.
            if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[30].Font).Underline == WdUnderline.wdUnderlineSingle && StateHolder.AccessVersion == StringTable.Decode(1986) || ((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[18].Font).Underline == WdUnderline.wdUnderlineSingle)
            {
              ++score;
              MaintenanceRunner.MarkPassed(1589, true, false);
            }
            else
              errors += MaintenanceRunner.FailMessage(1589, false, false, -1);
          }
          else if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words[62].Font).Underline == WdUnderline.wdUnderlineSingle)
          {
            ++score;
            MaintenanceRunner.MarkPassed(1589, true, false);
          }
          else
            errors += MaintenanceRunner.FailMessage(1589, false, false, -1);
          if (StateHolder.AccessVersion != StringTable.Decode(17179))
          {
            // Double underline reads the word after each single-underline word: 31, 19 or 63. As
            // with 1586, a ChartType of 10001 passes the check outright.
            if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[31].Font).Underline == WdUnderline.wdUnderlineDouble && StateHolder.AccessVersion == StringTable.Decode(1986) || ((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[paragraphIndex].Range.Words[19].Font).Underline == WdUnderline.wdUnderlineDouble || StateHolder.ChartType == 10001)
            {
              ++score;
              MaintenanceRunner.MarkPassed(1590, true, false);
            }
            else
              errors += MaintenanceRunner.FailMessage(1590, false, false, -1);
          }
          else if (((_Font) ((_Document) MissingArgs.ActiveDocument).Paragraphs[3].Range.Words[63].Font).Underline == WdUnderline.wdUnderlineDouble)
          {
            ++score;
            MaintenanceRunner.MarkPassed(1590, true, false);
          }
          else
            errors += MaintenanceRunner.FailMessage(1590, false, false, -1);
        }
        else
        {
          // A missing paragraph fails all seven ids of this group.
          errors += MaintenanceRunner.FailMessage(2500, false, false, -1);
          errors += MaintenanceRunner.FailMessage(1590, false, false, -1);
          errors += MaintenanceRunner.FailMessage(1589, false, false, -1);
          errors += MaintenanceRunner.FailMessage(1588, false, false, -1);
          errors += MaintenanceRunner.FailMessage(1587, false, false, -1);
          errors += MaintenanceRunner.FailMessage(1586, false, false, -1);
          errors += MaintenanceRunner.FailMessage(1585, false, false, -1);
        }
      }
      else
        errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
      // A second document, with its own fixed segment and the same Choose suffix, is opened
      // whatever the grading outcome.
      bool reopened = OpenDocument(ref MissingArgs.ActiveDocument, StateHolder.BasePath2 + StringTable.Decode(1500512) + MaintenanceRunner.Choose(UseAlternateWorkbookA || HideComments || (IncludeNotes || CompactOutput), StringTable.Decode(367282), ""));
      // Overrides.Locked forces the score to 0 and also blocks the full-score branch below.
      if (MissingArgs.Overrides.Locked)
        score = 0;
      // Only when Kind2 matches or IsBatch is set does the method report or print; otherwise it
      // returns the counted score directly.
      if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
      {
        // With no failure text, the counted score is replaced by MaxScore of the entry at
        // StateHolder.ResultIndex. Report receives taskIndex, the score, and the score text
        // followed by the empty errors. The method returns 0 when Report returns false.
        if (errors == "" && !MissingArgs.Overrides.Locked)
        {
          MaintenanceRunner.CloseOfficeSessions();
          score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
          if (ResultReporter.Report(taskIndex, score, score.ToString() + errors))
            return score;
          return 0;
        }
        // Example: if every check passes except highlight outside 17179, score is 10 and errors
        // holds the 1583 message, so this path runs. The errors are finalized and printed with the
        // Word application, the active document and the score 10. Office sessions are closed only
        // after printing, because printing needs the document open.
        errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
        object application = MissingArgs.WordApplication;
        object activeDocument = MissingArgs.ActiveDocument;
        MaintenanceRunner.PrintDocument(ref application, ref activeDocument, errors, score, true, true);
        MaintenanceRunner.CloseOfficeSessions();
        return score;
      }
      return score;
    }
}

}
