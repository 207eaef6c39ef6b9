/*
 * Grades tasks in the active workbook from cell formulas, computed values and row or column
 * visibility. Each method starts a counter at zero and raises it when all of its conditions hold.
 * It then passes the question number, the counter and a multiple of the counter (eight to thirteen
 * times, as text) to ResultReporter.Report. It returns 1 when Report returns true and 0 otherwise.
 * The formula checks store the cleaned, lowercased formula in the shared ProcessTextReader.Content
 * before matching, so each call overwrites the text left by the previous one.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace Validation
{
	internal partial class WorkbookValidator
	{
		/// <summary>
		/// Compares G5:G10 of the active sheet (Cells[row, 7], column 7 being G) against three
		/// expected formula layouts. Each layout that all six cells satisfy adds one, so num ranges
		/// from 0 to 3.
		/// </summary>
		public static int CheckSheetRows(int questionNumber)
		{
			int num = 0;
			int result;
			// Workbooks.Count is tested first and && short-circuits, so ActiveWorkbook is not read
			// when nothing is open; without a workbook the method returns 0 and never calls
			// Report.
			bool hasWorkbook = ((_Application)ExcelHost.Application2).Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null;
			if (hasWorkbook)
			{
				// Both sides have every occurrence of Decode(20656) removed, so that substring
				// never affects a match. R1C1 notation writes relative references as offsets,
				// which lets one expected string match a formula filled down through all six rows.
				bool firstG5 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[5, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403864).Replace(StringTable.Decode(20656), "");
				if (firstG5)
				{
					bool firstG6 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[6, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403864).Replace(StringTable.Decode(20656), "");
					if (firstG6)
					{
						bool firstG7 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[7, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403864).Replace(StringTable.Decode(20656), "");
						if (firstG7)
						{
							// In the first layout, rows 5 to 7 expect one text and rows 8 to 10
							// expect another; a mismatch at any row stops the nested chain for
							// this layout.
							bool firstG8 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[8, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403939).Replace(StringTable.Decode(20656), "");
							if (firstG8)
							{
								bool firstG9 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[9, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403939).Replace(StringTable.Decode(20656), "");
								if (firstG9)
								{
									bool firstG10 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[10, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(403939).Replace(StringTable.Decode(20656), "");
									if (firstG10)
									{
										num++;
									}
								}
							}
						}
					}
				}
				// The second layout expects the same text in all six rows: a stripped prefix, then
				// a literal wrapped in double-quote characters, then a suffix. Only the prefix has
				// Decode(20656) removed; the quoted part and the suffix are compared as they
				// stand.
				bool secondG5 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[5, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(404014).Replace(StringTable.Decode(20656), "") + "\"" + StringTable.Decode(403577) + "\"" + StringTable.Decode(403584);
				if (secondG5)
				{
					bool secondG6 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[6, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(404014).Replace(StringTable.Decode(20656), "") + "\"" + StringTable.Decode(403577) + "\"" + StringTable.Decode(403584);
					if (secondG6)
					{
						bool secondG7 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[7, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(404014).Replace(StringTable.Decode(20656), "") + "\"" + StringTable.Decode(403577) + "\"" + StringTable.Decode(403584);
						if (secondG7)
						{
							bool secondG8 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[8, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(404014).Replace(StringTable.Decode(20656), "") + "\"" + StringTable.Decode(403577) + "\"" + StringTable.Decode(403584);
							if (secondG8)
							{
								bool secondG9 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[9, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(404014).Replace(StringTable.Decode(20656), "") + "\"" + StringTable.Decode(403577) + "\"" + StringTable.Decode(403584);
								if (secondG9)
								{
									bool secondG10 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[10, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(404014).Replace(StringTable.Decode(20656), "") + "\"" + StringTable.Decode(403577) + "\"" + StringTable.Decode(403584);
									if (secondG10)
									{
										num++;
									}
								}
							}
						}
					}
				}
				// The third layout uses the same prefix as the second, with a different quoted
				// literal and suffix, and it also requires all six rows to match.
				bool thirdG5 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[5, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(404014).Replace(StringTable.Decode(20656), "") + "\"" + StringTable.Decode(403597) + "\"" + StringTable.Decode(403604);
				if (thirdG5)
				{
					bool thirdG6 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[6, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(404014).Replace(StringTable.Decode(20656), "") + "\"" + StringTable.Decode(403597) + "\"" + StringTable.Decode(403604);
					if (thirdG6)
					{
						bool thirdG7 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[7, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(404014).Replace(StringTable.Decode(20656), "") + "\"" + StringTable.Decode(403597) + "\"" + StringTable.Decode(403604);
						if (thirdG7)
						{
							bool thirdG8 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[8, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(404014).Replace(StringTable.Decode(20656), "") + "\"" + StringTable.Decode(403597) + "\"" + StringTable.Decode(403604);
							if (thirdG8)
							{
								bool thirdG9 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[9, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(404014).Replace(StringTable.Decode(20656), "") + "\"" + StringTable.Decode(403597) + "\"" + StringTable.Decode(403604);
								if (thirdG9)
								{
									bool thirdG10 = ((Range)((_Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[10, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(404014).Replace(StringTable.Decode(20656), "") + "\"" + StringTable.Decode(403597) + "\"" + StringTable.Decode(403604);
									if (thirdG10)
									{
										num++;
									}
								}
							}
						}
					}
				}
				// The third argument is eight times num as text; for example, num 2 gives "16". A
				// true result returns 1 at once.
				bool reported = ResultReporter.Report(questionNumber, num, (num + num + num + num + num + num + num + num).ToString().Trim());
				if (reported)
				{
					result = 1;
					return result;
				}
			}
			// Reached when no workbook is open or when Report returns false.
			result = 0;
			return result;
		}

		/// <summary>
		/// Reads Sheets[1] by index rather than the active sheet; num becomes 1 only when column 4
		/// (D) and row 3 are both unhidden.
		/// </summary>
		public static int CheckHiddenColumnAndRow(int questionNumber)
		{
			int num = 0;
			// Hidden is turned into text and then parsed back with Convert.ToBoolean, so a true
			// Hidden value makes columnVisible false and skips the row check.
			bool columnVisible = !Convert.ToBoolean(((Range)((Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Columns[4, Type.Missing]).Hidden.ToString());
			if (columnVisible)
			{
				bool rowVisible = !Convert.ToBoolean(((Range)((Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).Rows[3, Type.Missing]).Hidden.ToString());
				if (rowVisible)
				{
					num++;
				}
			}
			// The third argument is "0" or "8", since num is only 0 or 1.
			bool reported = ResultReporter.Report(questionNumber, num, (num + num + num + num + num + num + num + num).ToString().Trim());
			int result;
			if (reported)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Reads the formula of one cell on Sheets[1], cleans and lowercases it, and accepts any of
		/// three patterns. The cell's computed value must then equal the integer 7.
		/// </summary>
		public static int CheckStatusCell(int questionNumber)
		{
			int num = 0;
			ProcessTextReader.Content = MaintenanceRunner.CleanText(((object)((Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).get_Range(StringTable.Decode(327494), Type.Missing).Formula).ToString()).ToLower();
			// || short-circuits, so the later patterns are searched only when the earlier ones
			// fail to match.
			bool formulaMatches = MaintenanceRunner.ContainsPattern(ProcessTextReader.Content, StringTable.Decode(404105)) || MaintenanceRunner.ContainsPattern(ProcessTextReader.Content, StringTable.Decode(404140)) || MaintenanceRunner.ContainsPattern(ProcessTextReader.Content, StringTable.Decode(404181));
			if (formulaMatches)
			{
				// The value is converted through its text, so a value whose text is not an integer
				// (for example 7.5) makes Convert.ToInt32 throw, and Report is not reached.
				bool valueMatches = Convert.ToInt32(((object)((Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).get_Range(StringTable.Decode(327494), Type.Missing).get_Value(Type.Missing)).ToString()) == 7;
				if (valueMatches)
				{
					num++;
				}
			}
			// Eleven times num: "0" or "11".
			bool reported = ResultReporter.Report(questionNumber, num, (num + num + num + num + num + num + num + num + num + num + num).ToString().Trim());
			int result;
			if (reported)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Checks three cells in a fixed order, each against its own pattern. A later cell is read
		/// only when the earlier one matched, so after a failure Content holds the formula of the
		/// cell that failed.
		/// </summary>
		public static int CheckNestedStatusCells(int questionNumber)
		{
			int num = 0;
			ProcessTextReader.Content = MaintenanceRunner.CleanText(((object)((Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).get_Range(StringTable.Decode(324227), Type.Missing).Formula).ToString()).ToLower();
			bool firstMatches = MaintenanceRunner.ContainsPattern(ProcessTextReader.Content, StringTable.Decode(404224));
			if (firstMatches)
			{
				ProcessTextReader.Content = MaintenanceRunner.CleanText(((object)((Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).get_Range(StringTable.Decode(327461), Type.Missing).Formula).ToString()).ToLower();
				bool secondMatches = MaintenanceRunner.ContainsPattern(ProcessTextReader.Content, StringTable.Decode(404243));
				if (secondMatches)
				{
					// The third cell must also match before num reaches 1; there is no value check
					// here, only formula text.
					ProcessTextReader.Content = MaintenanceRunner.CleanText(((object)((Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).get_Range(StringTable.Decode(404262), Type.Missing).Formula).ToString()).ToLower();
					bool thirdMatches = MaintenanceRunner.ContainsPattern(ProcessTextReader.Content, StringTable.Decode(404267));
					if (thirdMatches)
					{
						num++;
					}
				}
			}
			// Thirteen times num: "0" or "13".
			bool reported = ResultReporter.Report(questionNumber, num, (num + num + num + num + num + num + num + num + num + num + num + num + num).ToString().Trim());
			int result;
			if (reported)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Same scheme as CheckStatusCell, but with a single pattern on one cell whose computed
		/// value must convert to the integer 145.
		/// </summary>
		public static int CheckValueCell145(int questionNumber)
		{
			int num = 0;
			ProcessTextReader.Content = MaintenanceRunner.CleanText(((object)((Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).get_Range(StringTable.Decode(404286), Type.Missing).Formula).ToString()).ToLower();
			bool formulaMatches = MaintenanceRunner.ContainsPattern(ProcessTextReader.Content, StringTable.Decode(404291));
			if (formulaMatches)
			{
				// Decode(404286) names the same cell whose formula was just matched, so the
				// formula and the value come from one cell.
				bool valueMatches = Convert.ToInt32(((object)((Worksheet)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[1]).get_Range(StringTable.Decode(404286), Type.Missing).get_Value(Type.Missing)).ToString()) == 145;
				if (valueMatches)
				{
					num++;
				}
			}
			// Nine times num: "0" or "9"; the result mirrors whether Report accepted it.
			bool reported = ResultReporter.Report(questionNumber, num, (num + num + num + num + num + num + num + num + num).ToString().Trim());
			int result;
			if (reported)
			{
				result = 1;
			}
			else
			{
				result = 0;
			}
			return result;
		}
	}
}
