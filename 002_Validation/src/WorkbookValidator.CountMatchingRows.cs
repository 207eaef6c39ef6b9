/*
 * Checks whether cells D7 through D10 on the first sheet of an open workbook hold expected
 * formulas, and passes the outcome to ResultReporter. The workbook is chosen by comparing the
 * active workbook's name with two decoded names. The expected formulas depend on whether any of
 * four extended flags is set and on StateHolder.AccessVersion. Each of the six flag and version
 * combinations tests the four cells in a fixed order and stops at the first mismatch, so the count
 * ends as 0 or 1. The value returned by Report decides what the method returns.
 */
using Microsoft.Office.Interop.Excel;

namespace Validation
{
	internal partial class WorkbookValidator
	{
		/// <summary>
		/// Returns 1 only when Report accepts the result. It returns 0 otherwise, including when no
		/// workbook is open or the active workbook has neither expected name.
		/// </summary>
		public static int CountMatchingRows(int questionId)
		{
			// Exactly one formula chain runs per call, so this ends at 0 or 1.
			int matches = 0;
			// The Count test comes first, so && short-circuiting reads ActiveWorkbook only when at
			// least one workbook is open.
			if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
			{
				Workbook book;
				// When any extended flag is set, one set of workbook names and expected formulas
				// is used. The else branch below has the same shape but uses other string table
				// entries.
				if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
				{
					// A match on this first name reads from SourceWorkbook instead of the active
					// workbook, so the workbook checked can differ from the one in front.
					if (ExcelHost.ActiveWorkbook.Name == StringTable.Decode(360882))
					{
						book = ExcelHost.SourceWorkbook;
					}
					else if (ExcelHost.ActiveWorkbook.Name == StringTable.Decode(360901))
					{
						book = ExcelHost.ActiveWorkbook;
					}
					else
					{
						// Leaving here skips Report entirely, whereas a formula mismatch still
						// reports 0.
						return 0;
					}
					// Two known version values each get their own expected formulas, and any other
					// value falls through to the third chain.
					if (StateHolder.AccessVersion == StringTable.Decode(1986))
					{
						// Each cell passes in either of two forms. One is its formula with every
						// occurrence of one decoded substring removed, and the other is its raw
						// formula compared with a second expected string. Sheets and Cells are
						// 1-based, so Cells[7, 4] is D7 on the first sheet.
						if (book.Sheets[1].Cells[7, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(360920) || book.Sheets[1].Cells[7, 4].Formula.ToString() == StringTable.Decode(360963))
						{
							if (book.Sheets[1].Cells[8, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(361008) || book.Sheets[1].Cells[8, 4].Formula.ToString() == StringTable.Decode(361051))
							{
								if (book.Sheets[1].Cells[9, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(361096) || book.Sheets[1].Cells[9, 4].Formula.ToString() == StringTable.Decode(361139))
								{
									if (book.Sheets[1].Cells[10, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(361184) || book.Sheets[1].Cells[10, 4].Formula.ToString() == StringTable.Decode(361229))
									{
										// Reached only when D7, D8, D9 and D10 all pass, checked
										// in that order.
										matches++;
									}
								}
							}
						}
					}
					else if (StateHolder.AccessVersion == StringTable.Decode(17179))
					{
						// Same four cells as the first version, compared against this version's
						// own expected strings.
						if (book.Sheets[1].Cells[7, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(361276) || book.Sheets[1].Cells[7, 4].Formula.ToString() == StringTable.Decode(361323))
						{
							if (book.Sheets[1].Cells[8, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(361372) || book.Sheets[1].Cells[8, 4].Formula.ToString() == StringTable.Decode(361419))
							{
								if (book.Sheets[1].Cells[9, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(361468) || book.Sheets[1].Cells[9, 4].Formula.ToString() == StringTable.Decode(361515))
								{
									if (book.Sheets[1].Cells[10, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(361564) || book.Sheets[1].Cells[10, 4].Formula.ToString() == StringTable.Decode(361613))
									{
										matches++;
									}
								}
							}
						}
					}
					else if (book.Sheets[1].Cells[7, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(361664) || book.Sheets[1].Cells[7, 4].Formula.ToString() == StringTable.Decode(361707))
					{
						// For any other version value, the chain begins with the D7 test in the
						// else if condition above and continues here with D8.
						if (book.Sheets[1].Cells[8, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(361752) || book.Sheets[1].Cells[8, 4].Formula.ToString() == StringTable.Decode(361795))
						{
							if (book.Sheets[1].Cells[9, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(361840) || book.Sheets[1].Cells[9, 4].Formula.ToString() == StringTable.Decode(361883))
							{
								if (book.Sheets[1].Cells[10, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(361928) || book.Sheets[1].Cells[10, 4].Formula.ToString() == StringTable.Decode(361973))
								{
									matches++;
								}
							}
						}
					}
				}
				else
				{
					// Same selection as the extended branch, but with the names used when no
					// extended flag is set.
					if (ExcelHost.ActiveWorkbook.Name == StringTable.Decode(362020))
					{
						book = ExcelHost.SourceWorkbook;
					}
					else if (ExcelHost.ActiveWorkbook.Name == StringTable.Decode(362037))
					{
						book = ExcelHost.ActiveWorkbook;
					}
					else
					{
						return 0;
					}
					if (StateHolder.AccessVersion == StringTable.Decode(1986))
					{
						if (book.Sheets[1].Cells[7, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(362054) || book.Sheets[1].Cells[7, 4].Formula.ToString() == StringTable.Decode(362095))
						{
							if (book.Sheets[1].Cells[8, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(362138) || book.Sheets[1].Cells[8, 4].Formula.ToString() == StringTable.Decode(362179))
							{
								if (book.Sheets[1].Cells[9, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(362222) || book.Sheets[1].Cells[9, 4].Formula.ToString() == StringTable.Decode(362263))
								{
									if (book.Sheets[1].Cells[10, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(362306) || book.Sheets[1].Cells[10, 4].Formula.ToString() == StringTable.Decode(362349))
									{
										matches++;
									}
								}
							}
						}
					}
					else if (StateHolder.AccessVersion == StringTable.Decode(17179))
					{
						if (book.Sheets[1].Cells[7, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(362394) || book.Sheets[1].Cells[7, 4].Formula.ToString() == StringTable.Decode(362439))
						{
							if (book.Sheets[1].Cells[8, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(362486) || book.Sheets[1].Cells[8, 4].Formula.ToString() == StringTable.Decode(362531))
							{
								if (book.Sheets[1].Cells[9, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(362578) || book.Sheets[1].Cells[9, 4].Formula.ToString() == StringTable.Decode(362623))
								{
									if (book.Sheets[1].Cells[10, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(362670) || book.Sheets[1].Cells[10, 4].Formula.ToString() == StringTable.Decode(362717))
									{
										matches++;
									}
								}
							}
						}
					}
					else if (book.Sheets[1].Cells[7, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(362766) || book.Sheets[1].Cells[7, 4].Formula.ToString() == StringTable.Decode(362807))
					{
						if (book.Sheets[1].Cells[8, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(362850) || book.Sheets[1].Cells[8, 4].Formula.ToString() == StringTable.Decode(362891))
						{
							if (book.Sheets[1].Cells[9, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(362934) || book.Sheets[1].Cells[9, 4].Formula.ToString() == StringTable.Decode(362975))
							{
								if (book.Sheets[1].Cells[10, 4].Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(363018) || book.Sheets[1].Cells[10, 4].Formula.ToString() == StringTable.Decode(363061))
								{
									matches++;
								}
							}
						}
					}
				}
				// Report receives the question id, the 0 or 1 result and the number of open
				// workbooks as trimmed text. It is called even when matches is 0.
				if (ResultReporter.Report(questionId, matches, ExcelHost.Application2.Workbooks.Count.ToString().Trim()))
				{
					return 1;
				}
			}
			// Reached when no workbook is open or when Report returns false.
			return 0;
		}
	}
}
