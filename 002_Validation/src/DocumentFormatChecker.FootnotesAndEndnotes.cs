/*
 * Scores the single footnote and the single endnote of the active Word document, using the Word
 * interop objects held in MissingArgs. Each check reads the note count, the note's text and the
 * text just before the note's reference mark, comparing them with strings from StringTable.Decode.
 * A method adds points only when every nested condition holds, then passes the score, the task
 * number and the note count as text to ResultReporter.Report. It returns 1 when Report returns
 * true and 0 otherwise, including when no document is open.
 */
using System;
using System.Linq;

using Word = Microsoft.Office.Interop.Word;

namespace Validation {
	public partial class DocumentFormatChecker {
		/// <summary>
		/// Yields a score of either 0 or 3; nothing is reported when no document is open or
		/// ActiveDocument is null.
		/// </summary>
		public static int ValidateFootnotes(int taskNumber) {
			int score = 0;
			if (MissingArgs.WordApplication.Documents.Count > 0) {
				if (MissingArgs.ActiveDocument != null) {
					// With any footnote count other than one, the score stays 0 but is still
					// reported below.
					if (MissingArgs.ActiveDocument.Footnotes.Count == 1) {
						// Lowercase Roman numbering is accepted on either the document's footnote
						// settings or the first footnote's own reference options.
						if (MissingArgs.ActiveDocument.Footnotes.NumberStyle == Word.WdNoteNumberStyle.wdNoteNumberStyleLowercaseRoman || MissingArgs.ActiveDocument.Footnotes[1].Reference.FootnoteOptions.NumberStyle == Word.WdNoteNumberStyle.wdNoteNumberStyleLowercaseRoman) {
							// Text is lowercased before matching; the last alternative also
							// removes one decoded substring before searching.
							if (MissingArgs.ActiveDocument.Footnotes[1].Range.Text.ToLower().Contains(StringTable.Decode(1478955)) || MissingArgs.ActiveDocument.Footnotes[1].Range.Text.ToLower().Contains(StringTable.Decode(1478982)) || MissingArgs.ActiveDocument.Footnotes[1].Range.Text.ToLower().Contains(StringTable.Decode(724281)) || MissingArgs.ActiveDocument.Footnotes[1].Range.Text.ToLower().Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1479079))) {
								// Reference is the footnote mark's range in the main text, so
								// Previous() reads the range just before the mark, and
								// Previous().Previous() the one before that.
								Word.Range reference = MissingArgs.ActiveDocument.Footnotes[1].Reference;
								if (reference.Previous().Text == StringTable.Decode(1443868)
									|| reference.Previous().Text == StringTable.Decode(3903)
									|| reference.Previous().Text == StringTable.Decode(1443709)
									|| reference.Previous().Text == StringTable.Decode(1455)
									|| reference.Previous().Text == StringTable.Decode(2127)
									|| reference.Previous().Text == StringTable.Decode(1005)) {
									if (reference.Previous().Previous().Text == StringTable.Decode(1443880)
										|| reference.Previous().Previous().Text == StringTable.Decode(1202176)
										|| reference.Previous().Previous().Text == StringTable.Decode(1318090)
										|| reference.Previous().Previous().Text == StringTable.Decode(1164923)
										|| reference.Previous().Previous().Text == StringTable.Decode(1202176)
										|| reference.Previous().Text == StringTable.Decode(1005)) {
										score++;
										score++;
										score++;
									}
								}
								else if (reference.Previous().Text == StringTable.Decode(20656)) {
									if (reference.Previous().Previous().Text == StringTable.Decode(1005)
										|| reference.Previous().Text == StringTable.Decode(3903)
										|| reference.Previous().Previous().Text == StringTable.Decode(2127)) {
										score++;
										score++;
										score++;
									}
								}
								// Position fallback when no text pattern scored: a mark starting
								// at 150 earns 3 points, one at 100 or 200 earns none.
								if (score == 0) {
									if (MissingArgs.ActiveDocument.Footnotes[1].Reference.Start > 100) {
										if (MissingArgs.ActiveDocument.Footnotes[1].Reference.Start < 200) {
											score++;
											score++;
											score++;
										}
									}
								}
							}
						}
					}
					// The footnote count is sent as its string form, for example "1".
					if (ResultReporter.Report(taskNumber, score, MissingArgs.ActiveDocument.Footnotes.Count.ToString().Trim())) return 1;
				}
			}
			return 0;
		}
		/// <summary>
		/// Yields 0 or 5 points, and needs both exactly one footnote with matching text and exactly
		/// one endnote.
		/// </summary>
		public static int ValidateEndnotes(int taskNumber) {
			int score = 0;
			if (MissingArgs.WordApplication.Documents.Count > 0 && MissingArgs.ActiveDocument != null) {
				if (MissingArgs.ActiveDocument.Footnotes.Count == 1) {
					// The footnote text is lowercased; the last alternative strips two decoded
					// substrings before searching.
					if (MissingArgs.ActiveDocument.Footnotes[1].Range.Text.ToLower().Contains(StringTable.Decode(1478955)) || MissingArgs.ActiveDocument.Footnotes[1].Range.Text.ToLower().Contains(StringTable.Decode(1443578)) || MissingArgs.ActiveDocument.Footnotes[1].Range.Text.ToLower().EndsWith(StringTable.Decode(1445559)) || MissingArgs.ActiveDocument.Footnotes[1].Range.Text.ToLower().Replace(StringTable.Decode(16484), "").Replace(StringTable.Decode(20656), "").Contains(StringTable.Decode(1479131))) {
						if (MissingArgs.ActiveDocument.Endnotes.Count == 1) {
							// Unlike the footnote text, the endnote text is compared without
							// lowercasing, so these matches are case-sensitive.
							if (MissingArgs.ActiveDocument.Endnotes[1].Range.Text.Contains(StringTable.Decode(1479148)) || MissingArgs.ActiveDocument.Endnotes[1].Range.Text.Contains(StringTable.Decode(723668)) || MissingArgs.ActiveDocument.Endnotes[1].Range.Text.Contains(StringTable.Decode(1479161)) || MissingArgs.ActiveDocument.Endnotes[1].Range.Text.Contains(StringTable.Decode(1479170))) {
								// As for footnotes, the ranges before the endnote mark are checked
								// in two steps.
								Word.Range reference = MissingArgs.ActiveDocument.Endnotes[1].Reference;
								if (reference.Previous().Text == StringTable.Decode(27212)
									|| reference.Previous().Text == StringTable.Decode(1164923)
									|| reference.Previous().Text == StringTable.Decode(1454751)
									|| reference.Previous().Text == StringTable.Decode(1454754)
									|| reference.Previous().Text == StringTable.Decode(280379)
									|| reference.Previous().Text == StringTable.Decode(1005)
									|| reference.Previous().Text == StringTable.Decode(3577)) {
									if (reference.Previous().Previous().Text == StringTable.Decode(38577)
										|| reference.Previous().Previous().Text == StringTable.Decode(1455)
										|| reference.Previous().Previous().Text == StringTable.Decode(1454751)
										|| reference.Previous().Previous().Text == StringTable.Decode(1454748)
										|| reference.Previous().Previous().Text == StringTable.Decode(3577)
										|| reference.Previous().Previous().Text == StringTable.Decode(407527)
										|| reference.Previous().Previous().Text == StringTable.Decode(27124)) {
										score++;
										score++;
										score++;
										score++;
										score++;
									}
								}
							}
						}
					}
				}
				// The endnote count, not the footnote count, is what gets reported here.
				if (ResultReporter.Report(taskNumber, score, MissingArgs.ActiveDocument.Endnotes.Count.ToString().Trim())) return 1;
			}
			return 0;
		}
	}
}
