/*
 * Scores one workbook check from the conditional formatting on the third column of the first sheet
 * of the active workbook. Only a column carrying exactly two format conditions can score, and the
 * pair is accepted in either order. A first pass compares operators, fill colours and one fixed
 * expected formula. If that scores nothing, two fallback passes compare normalized formulas
 * against red and yellow formula lists. The count goes to ResultReporter.Report, and the method
 * returns 1 only when that call returns true.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Globalization;
using System.Linq;

namespace Validation
{
	internal partial class WorkbookValidator
	{
		public static int ValidateColumnRules(int itemIndex)
		{
			// Counts the passes that matched; each fallback pass below runs only while this is
			// still 0.
			int num = 0;
			// COM collections are 1-based, so this selects the first sheet.
			int sheetIndex = 1;
			// Upper-cases a formula, then applies one replacement and two removals, so small
			// textual differences do not stop a match against the formula lists below.
			Func<string, string> normalize = formula => formula.ToUpper().Replace(StringTable.Decode(417135), StringTable.Decode(417146)).Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "");
			// With no open workbook, nothing is reported and the method returns 0.
			if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
			{
				// Any exception in the first pass is swallowed, and num keeps whatever it had
				// reached; the fallback passes sit outside this try, so their exceptions reach the
				// caller.
				try
				{
					// Chr(34) supplies double-quote characters, so the expected formula ends with
					// a quoted fragment.
					string expectedFormula = StringTable.Decode(100197) + MaintenanceRunner.Chr((byte)34) + StringTable.Decode(2656) + MaintenanceRunner.Chr((byte)34);
					// Columns[3] is column C.
					Range column = (Range)((Worksheet)ExcelHost.Application2.Sheets[sheetIndex]).Columns[3, Type.Missing];
					// With any extended flag set, the second rule must be filled 255 (pure red in
					// Excel's BGR colour value); otherwise it must be 16711680 (pure blue). The
					// first rule must be 65535 (255 + 255*256, yellow) in both cases.
					if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
					{
						if (column.FormatConditions.Count == 2)
						{
							FormatCondition first = (FormatCondition)column.FormatConditions[1];
							FormatCondition second = (FormatCondition)column.FormatConditions[2];
							// Two operator pairs are accepted, and because of the if/else at most
							// one increment happens here.
							if (first.Operator.ToString() == StringTable.Decode(70787) && second.Operator.ToString() == StringTable.Decode(192754))
							{
								if ((double)first.Interior.Color == 65535.0 && (double)second.Interior.Color == 255.0 && first.Formula1.ToString() == expectedFormula && second.Formula1.ToString() == expectedFormula)
								{
									num++;
								}
							}
							else if (first.Operator.ToString() == StringTable.Decode(70787) && second.Operator.ToString() == StringTable.Decode(195622) && (double)first.Interior.Color == 65535.0 && (double)second.Interior.Color == 255.0 && first.Formula1.ToString() == expectedFormula && second.Formula1.ToString() == expectedFormula)
							{
								num++;
							}
							// The swapped order is tried only when the forward order did not
							// score.
							if (num <= 0)
							{
								if (second.Operator.ToString() == StringTable.Decode(70787) && first.Operator.ToString() == StringTable.Decode(192754))
								{
									if ((double)second.Interior.Color == 65535.0 && (double)first.Interior.Color == 255.0 && first.Formula1.ToString() == expectedFormula && second.Formula1.ToString() == expectedFormula)
									{
										num++;
									}
								}
								else if (second.Operator.ToString() == StringTable.Decode(70787) && first.Operator.ToString() == StringTable.Decode(195622) && (double)second.Interior.Color == 65535.0 && (double)first.Interior.Color == 255.0 && first.Formula1.ToString() == expectedFormula && second.Formula1.ToString() == expectedFormula)
								{
									num++;
								}
							}
						}
					}
					else if (column.FormatConditions.Count == 2)
					{
						FormatCondition first = (FormatCondition)column.FormatConditions[1];
						FormatCondition second = (FormatCondition)column.FormatConditions[2];
						if (first.Operator.ToString() == StringTable.Decode(70787) && second.Operator.ToString() == StringTable.Decode(192754) && (double)first.Interior.Color == 65535.0 && (double)second.Interior.Color == 16711680.0 && first.Formula1.ToString() == expectedFormula && second.Formula1.ToString() == expectedFormula)
						{
							num++;
						}
						// This is a separate if rather than an else, so both orders are tested
						// independently.
						if (second.Operator.ToString() == StringTable.Decode(70787) && first.Operator.ToString() == StringTable.Decode(192754) && (double)second.Interior.Color == 65535.0 && (double)first.Interior.Color == 16711680.0 && first.Formula1.ToString() == expectedFormula && second.Formula1.ToString() == expectedFormula)
						{
							num++;
						}
					}
				}
				catch
				{
				}
				// The column is read again because the try block's variable is out of scope here.
				if (num == 0 && ((Range)((Worksheet)ExcelHost.Application2.Sheets[sheetIndex]).Columns[3, Type.Missing]).FormatConditions.Count == 2)
				{
					Range column = (Range)((Worksheet)ExcelHost.Application2.Sheets[sheetIndex]).Columns[3, Type.Missing];
					FormatCondition formatCondition = (FormatCondition)column.FormatConditions[1];
					FormatCondition formatCondition2 = (FormatCondition)column.FormatConditions[2];
					// Each third entry is joined with the current culture's list separator, for
					// example "," in en-US or ";" in de-DE.
					string[] redRuleFormulas = new string[3]
					{
						StringTable.Decode(417008),
						StringTable.Decode(417023),
						StringTable.Decode(417050) + CultureInfo.CurrentCulture.TextInfo.ListSeparator + StringTable.Decode(417067)
					};
					string[] yellowRuleFormulas = new string[3]
					{
						StringTable.Decode(417080),
						StringTable.Decode(417095),
						StringTable.Decode(417050) + CultureInfo.CurrentCulture.TextInfo.ListSeparator + StringTable.Decode(417122)
					};
					// The red formula may sit in either condition, but the yellow formula must
					// then be in the other one.
					if (redRuleFormulas.Contains(normalize(formatCondition.Formula1)))
					{
						if ((double)formatCondition.Interior.Color == 255.0 && yellowRuleFormulas.Contains(normalize(formatCondition2.Formula1)) && (double)formatCondition2.Interior.Color == 65535.0)
						{
							num++;
						}
					}
					else if (redRuleFormulas.Contains(normalize(formatCondition2.Formula1)) && (double)formatCondition2.Interior.Color == 255.0 && yellowRuleFormulas.Contains(normalize(formatCondition.Formula1)) && (double)formatCondition.Interior.Color == 65535.0)
					{
						num++;
					}
				}
				// A second fallback has the same structure, with different leading fragments and
				// the same trailing fragments.
				if (num == 0 && ((Range)((Worksheet)ExcelHost.Application2.Sheets[sheetIndex]).Columns[3, Type.Missing]).FormatConditions.Count == 2)
				{
					Range column = (Range)((Worksheet)ExcelHost.Application2.Sheets[sheetIndex]).Columns[3, Type.Missing];
					FormatCondition formatCondition3 = (FormatCondition)column.FormatConditions[1];
					FormatCondition formatCondition4 = (FormatCondition)column.FormatConditions[2];
					string[] redRuleFormulas = new string[3]
					{
						StringTable.Decode(417155),
						StringTable.Decode(417170),
						StringTable.Decode(417197) + CultureInfo.CurrentCulture.TextInfo.ListSeparator + StringTable.Decode(417067)
					};
					string[] yellowRuleFormulas = new string[3]
					{
						StringTable.Decode(417214),
						StringTable.Decode(417229),
						StringTable.Decode(417197) + CultureInfo.CurrentCulture.TextInfo.ListSeparator + StringTable.Decode(417122)
					};
					if (redRuleFormulas.Contains(normalize(formatCondition3.Formula1)))
					{
						if ((double)formatCondition3.Interior.Color == 255.0 && yellowRuleFormulas.Contains(normalize(formatCondition4.Formula1)) && (double)formatCondition4.Interior.Color == 65535.0)
						{
							num++;
						}
					}
					else if (redRuleFormulas.Contains(normalize(formatCondition4.Formula1)) && (double)formatCondition4.Interior.Color == 255.0 && yellowRuleFormulas.Contains(normalize(formatCondition3.Formula1)) && (double)formatCondition3.Interior.Color == 65535.0)
					{
						num++;
					}
				}
				// Report receives the item index, the raw count and the text of 14 times the
				// count; a count of 1 gives "14". Trim changes nothing on integer text.
				if (ResultReporter.Report(itemIndex, num, (num + num + num + num + num + num + num + num + num + num + num + num + num + num).ToString().Trim()))
				{
					return 1;
				}
			}
			// Also reached when Report returns false.
			return 0;
		}
	}
}
