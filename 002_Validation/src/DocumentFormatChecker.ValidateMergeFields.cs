/*
 * Scores one mail-merge question by inspecting the active Word document. It checks the merge data
 * source, the single merge field's code, the first paragraph's text and the text on the field's
 * line, and counts a match only when all of them agree. Four option flags choose between two
 * expected data-source suffixes, and StateHolder.AccessVersion then picks one of three sets of
 * expected strings. Only one leaf of the branch tree can run, so the count is 0 or 1 when it is
 * passed to ResultReporter.Report. The check moves Word's selection as a side effect, and the
 * selection stays where it was moved after the method returns.
 */
namespace Validation
{
	using Word = Microsoft.Office.Interop.Word;

	public partial class DocumentFormatChecker
	{

		/// <summary>
		/// Returns 1 when ResultReporter.Report returns true for questionIndex and 0 otherwise, so
		/// callers get the reporter's verdict rather than the raw match count.
		/// </summary>
		public static int ValidateMergeFields(int questionIndex)
		{
			string paragraphText = "";
			// Only incremented in an innermost branch, and at most one such branch runs per call,
			// so this is always 0 or 1 when reported.
			int matches = 0;
			// Declared as object because HomeKey takes its unit and extend arguments by reference.
			object unit, extend;
			// The field is selected through document but read back through application.Selection,
			// so the check assumes both objects come from the same Word instance.
			Word._Document document = (Word._Document)MissingArgs.ActiveDocument;
			Word._Application application = (Word._Application)MissingArgs.WordApplication;
			// If any of these four flags is set, the expected data source is DatabasePath plus
			// Decode(1426260); otherwise every branch below expects DatabasePath plus
			// Decode(1427133).
			if (UseAlternateWorkbookA || (HideComments || IncludeNotes || CompactOutput))
			{
				// The version string selects which expected field code, paragraph forms and line
				// text apply; any version other than the two tested falls through to the final
				// else branch.
				if (StateHolder.AccessVersion == StringTable.Decode(17179))
				{
					// Both sides are lowercased, so case is ignored, but the name must otherwise
					// equal the exact concatenation, with no added separator or whitespace.
					if (document.MailMerge.DataSource.Name.ToLower() == string.Concat(StateHolder.DatabasePath, StringTable.Decode(1426260)).ToLower())
					{
						// The short-circuit && keeps Fields[1] (Word collections are 1-based) from
						// being read unless exactly one field exists; zero or several fields leave
						// matches at 0.
						if (document.MailMerge.Fields.Count == 1 && document.MailMerge.Fields[1].Type == Word.WdFieldType.wdFieldMergeField)
						{
							// Character 34 is the double quote, and all of them are removed (count
							// -1) before trimming and lowercasing, so a field name written with or
							// without quotes compares equal.
							if (MaintenanceRunner.Replace(document.MailMerge.Fields[1].Code.Text.ToString(), MaintenanceRunner.Chr(34), "", 1, -1, 1).Trim().ToLower() == StringTable.Decode(1426319).ToLower())
							{
								// Trim drops the paragraph's trailing carriage-return mark, and
								// every occurrence of the Decode(33192) text is then removed
								// before comparison.
								paragraphText = document.Paragraphs[1].Range.Text.ToLower().Trim().Replace(StringTable.Decode(33192), "");
								// Eight accepted forms are built from five base strings, four of
								// which are also accepted with the Decode(204112) suffix; that
								// suffix is not lowercased, so it can only match if it has no
								// uppercase letters.
								if (paragraphText == StringTable.Decode(1426358).ToLower()
									|| paragraphText == StringTable.Decode(1426417).ToLower()
									|| paragraphText == string.Concat(StringTable.Decode(1426417).ToLower(), StringTable.Decode(204112))
									|| paragraphText == string.Concat(StringTable.Decode(1426358).ToLower(), StringTable.Decode(204112))
									|| paragraphText == string.Concat(StringTable.Decode(1426474).ToLower(), StringTable.Decode(204112))
									|| paragraphText == string.Concat(StringTable.Decode(1426535).ToLower(), StringTable.Decode(204112))
									|| paragraphText == StringTable.Decode(1426535).ToLower()
									|| paragraphText == StringTable.Decode(1426598).ToLower())
								{
									// Selecting the field must come first, because HomeKey acts on
									// application.Selection rather than on a range.
									document.MailMerge.Fields[1].Select();
									Word.Selection selection = application.Selection;
									unit = Word.WdUnits.wdLine;
									extend = Word.WdMovementType.wdExtend;
									// Moving by wdLine with wdExtend keeps one end of the
									// selection fixed and moves the other to the start of the
									// line, so the selected text reaches back from the field to
									// its line start instead of collapsing.
									selection.HomeKey(ref unit, ref extend);
									// Any result above 0 counts as found, so the expected string
									// may appear anywhere in the selected text.
									if (MaintenanceRunner.InStr(1, application.Selection.Range.Text, StringTable.Decode(665835), 1) > 0)
									{
										matches++;
									}
								}
							}
						}
					}
				}
				else if (StateHolder.AccessVersion == StringTable.Decode(1986))
				{
					if (document.MailMerge.DataSource.Name.ToLower() == string.Concat(StateHolder.DatabasePath, StringTable.Decode(1426260)).ToLower())
					{
						if (document.MailMerge.Fields.Count == 1 && document.MailMerge.Fields[1].Type == Word.WdFieldType.wdFieldMergeField)
						{
							if (MaintenanceRunner.Replace(document.MailMerge.Fields[1].Code.Text.ToString(), MaintenanceRunner.Chr(34), "", 1, -1, 1).Trim().ToLower() == StringTable.Decode(1426659).ToLower())
							{
								// Unlike the other branches, this one does not remove the
								// Decode(33192) text, so the paragraph must match exactly after
								// trimming and lowercasing.
								paragraphText = document.Paragraphs[1].Range.Text.ToLower().Trim();
								if (paragraphText == StringTable.Decode(1426702).ToLower()
									|| paragraphText == StringTable.Decode(1426755).ToLower()
									|| paragraphText == string.Concat(StringTable.Decode(1426755).ToLower(), StringTable.Decode(204112))
									|| paragraphText == string.Concat(StringTable.Decode(1426702).ToLower(), StringTable.Decode(204112))
									|| paragraphText == string.Concat(StringTable.Decode(1426806).ToLower(), StringTable.Decode(204112))
									|| paragraphText == string.Concat(StringTable.Decode(1426861).ToLower(), StringTable.Decode(204112))
									|| paragraphText == StringTable.Decode(1426861).ToLower()
									|| paragraphText == StringTable.Decode(1426902).ToLower())
								{
									document.MailMerge.Fields[1].Select();
									Word.Selection selection = application.Selection;
									unit = Word.WdUnits.wdLine;
									extend = Word.WdMovementType.wdExtend;
									selection.HomeKey(ref unit, ref extend);
									if (MaintenanceRunner.InStr(1, application.Selection.Range.Text, StringTable.Decode(274211), 1) > 0)
									{
										matches++;
									}
								}
							}
						}
					}
				}
				else if (document.MailMerge.DataSource.Name.ToLower() == string.Concat(StateHolder.DatabasePath, StringTable.Decode(1426260)).ToLower())
				{
					// Same sequence of checks with the third set of expected strings, used for any
					// AccessVersion other than the two tested above.
					if (document.MailMerge.Fields.Count == 1 && document.MailMerge.Fields[1].Type == Word.WdFieldType.wdFieldMergeField)
					{
						if (MaintenanceRunner.Replace(document.MailMerge.Fields[1].Code.Text.ToString(), MaintenanceRunner.Chr(34), "", 1, -1, 1).Trim().ToLower() == StringTable.Decode(273764).ToLower())
						{
							paragraphText = document.Paragraphs[1].Range.Text.ToLower().Trim().Replace(StringTable.Decode(33192), "");
							if (paragraphText == StringTable.Decode(1426941).ToLower()
								|| paragraphText == StringTable.Decode(1426978).ToLower()
								|| paragraphText == string.Concat(StringTable.Decode(1426978).ToLower(), StringTable.Decode(204112))
								|| paragraphText == string.Concat(StringTable.Decode(1426941).ToLower(), StringTable.Decode(204112))
								|| paragraphText == string.Concat(StringTable.Decode(1427013).ToLower(), StringTable.Decode(204112))
								|| paragraphText == string.Concat(StringTable.Decode(1427052).ToLower(), StringTable.Decode(204112))
								|| paragraphText == StringTable.Decode(1427052).ToLower()
								|| paragraphText == StringTable.Decode(1427085).ToLower())
							{
								document.MailMerge.Fields[1].Select();
								Word.Selection selection = application.Selection;
								unit = Word.WdUnits.wdLine;
								extend = Word.WdMovementType.wdExtend;
								selection.HomeKey(ref unit, ref extend);
								if (MaintenanceRunner.InStr(1, application.Selection.Range.Text, StringTable.Decode(1427116), 1) > 0)
								{
									matches++;
								}
							}
						}
					}
				}
			}
			else if (StateHolder.AccessVersion == StringTable.Decode(17179))
			{
				// Same checks as the first flagged branch, but the data source must end with the
				// second suffix used when none of the four flags is set.
				if (document.MailMerge.DataSource.Name.ToLower() == string.Concat(StateHolder.DatabasePath, StringTable.Decode(1427133)).ToLower())
				{
					if (document.MailMerge.Fields.Count == 1 && document.MailMerge.Fields[1].Type == Word.WdFieldType.wdFieldMergeField)
					{
						if (MaintenanceRunner.Replace(document.MailMerge.Fields[1].Code.Text.ToString(), MaintenanceRunner.Chr(34), "", 1, -1, 1).Trim().ToLower() == StringTable.Decode(1426319).ToLower())
						{
							paragraphText = document.Paragraphs[1].Range.Text.ToLower().Trim().Replace(StringTable.Decode(33192), "");
							if (paragraphText == StringTable.Decode(1426358).ToLower()
								|| paragraphText == StringTable.Decode(1426417).ToLower()
								|| paragraphText == string.Concat(StringTable.Decode(1426417).ToLower(), StringTable.Decode(204112))
								|| paragraphText == string.Concat(StringTable.Decode(1426358).ToLower(), StringTable.Decode(204112))
								|| paragraphText == string.Concat(StringTable.Decode(1426474).ToLower(), StringTable.Decode(204112))
								|| paragraphText == string.Concat(StringTable.Decode(1426535).ToLower(), StringTable.Decode(204112))
								|| paragraphText == StringTable.Decode(1426535).ToLower()
								|| paragraphText == StringTable.Decode(1426598).ToLower())
							{
								document.MailMerge.Fields[1].Select();
								Word.Selection selection = application.Selection;
								unit = Word.WdUnits.wdLine;
								extend = Word.WdMovementType.wdExtend;
								selection.HomeKey(ref unit, ref extend);
								if (MaintenanceRunner.InStr(1, application.Selection.Range.Text, StringTable.Decode(665835), 1) > 0)
								{
									matches++;
								}
							}
						}
					}
				}
			}
			else if (StateHolder.AccessVersion == StringTable.Decode(1986))
			{
				if (document.MailMerge.DataSource.Name.ToLower() == string.Concat(StateHolder.DatabasePath, StringTable.Decode(1427133)).ToLower())
				{
					if (document.MailMerge.Fields.Count == 1 && document.MailMerge.Fields[1].Type == Word.WdFieldType.wdFieldMergeField)
					{
						if (MaintenanceRunner.Replace(document.MailMerge.Fields[1].Code.Text.ToString(), MaintenanceRunner.Chr(34), "", 1, -1, 1).Trim().ToLower() == StringTable.Decode(1426659).ToLower())
						{
							// This branch accepts only three plain forms, with no suffixed
							// variants and no removal of the Decode(33192) text.
							string firstParagraph = document.Paragraphs[1].Range.Text.ToLower().Trim();
							if (firstParagraph == StringTable.Decode(1426755).ToLower()
								|| firstParagraph == StringTable.Decode(1426702).ToLower()
								|| firstParagraph == StringTable.Decode(1426806).ToLower())
							{
								document.MailMerge.Fields[1].Select();
								Word.Selection selection = application.Selection;
								unit = Word.WdUnits.wdLine;
								extend = Word.WdMovementType.wdExtend;
								selection.HomeKey(ref unit, ref extend);
								// Only here is the selected text lowercased before the search, so
								// a lowercase expected string matches whatever case the document
								// uses.
								if (MaintenanceRunner.InStr(1, application.Selection.Range.Text.ToLower(), StringTable.Decode(1427190), 1) > 0)
								{
									matches++;
								}
							}
						}
					}
				}
			}
			else if (document.MailMerge.DataSource.Name.ToLower() == string.Concat(StateHolder.DatabasePath, StringTable.Decode(1427133)).ToLower())
			{
				// Fallback for other versions when no flag is set; it reuses the third set of
				// expected strings together with the second data-source suffix.
				if (document.MailMerge.Fields.Count == 1 && document.MailMerge.Fields[1].Type == Word.WdFieldType.wdFieldMergeField)
				{
					if (MaintenanceRunner.Replace(document.MailMerge.Fields[1].Code.Text.ToString(), MaintenanceRunner.Chr(34), "", 1, -1, 1).Trim().ToLower() == StringTable.Decode(273764).ToLower())
					{
						paragraphText = document.Paragraphs[1].Range.Text.ToLower().Trim().Replace(StringTable.Decode(33192), "");
						if (paragraphText == StringTable.Decode(1426941).ToLower()
							|| paragraphText == StringTable.Decode(1426978).ToLower()
							|| paragraphText == string.Concat(StringTable.Decode(1426978).ToLower(), StringTable.Decode(204112))
							|| paragraphText == string.Concat(StringTable.Decode(1426941).ToLower(), StringTable.Decode(204112))
							|| paragraphText == string.Concat(StringTable.Decode(1427013).ToLower(), StringTable.Decode(204112))
							|| paragraphText == string.Concat(StringTable.Decode(1427052).ToLower(), StringTable.Decode(204112))
							|| paragraphText == StringTable.Decode(1427052).ToLower()
							|| paragraphText == StringTable.Decode(1427085).ToLower())
						{
							document.MailMerge.Fields[1].Select();
							Word.Selection selection = application.Selection;
							unit = Word.WdUnits.wdLine;
							extend = Word.WdMovementType.wdExtend;
							selection.HomeKey(ref unit, ref extend);
							if (MaintenanceRunner.InStr(1, application.Selection.Range.Text, StringTable.Decode(1427116), 1) > 0)
							{
								matches++;
							}
						}
					}
				}
			}
			// The detail string is four times matches followed by matches, so a match gives "4" +
			// "1" = "41" and no match gives "00".
			if (ResultReporter.Report(questionIndex, matches, string.Concat((matches + matches + matches + matches).ToString(), matches.ToString().Trim())))
			{
				return 1;
			}
			// The return value depends only on what Report returns, not directly on matches.
			return 0;
		}
	}
}
