/*
 * Grades the active Excel workbook by reading cells on its worksheets and comparing their values
 * and R1C1 formulas with strings fetched through StringTable.Decode. The three methods run
 * independently, and each first needs at least one open workbook and a non-null
 * ExcelHost.ActiveWorkbook, otherwise it returns 0. A method that reaches its end passes a score
 * and a text argument to ResultReporter.Report for the given question id, and returns 1 only when
 * Report returns true. ValidateSheetLayout and CompareWithTemplateSheet return 0 at the first
 * failed group or cell without reporting, while CountMatchingRowCells reports whatever count it
 * reaches.
 */
using System;
using Microsoft.Office.Interop.Excel;
namespace Validation
{
	internal partial class WorkbookValidator
	{
		/// <summary>
		/// Checks columns 6, 8 and 9 of rows 7 to 9 on the first sheet as three all-or-nothing
		/// groups; any group short of its target ends the method with 0 before Report is called.
		/// </summary>
		public static int ValidateSheetLayout(int questionId)
		{
			// d counts passed checks within the current group and is reset between groups; num
			// counts the groups that passed.
			int d = 0;
			int num = 0;
			if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
			{
				// Rows 7 to 9 of column 6 must show the expected values, and the later checks need
				// the three cells to share one R1C1 formula.
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 6]).get_Value(System.Type.Missing).ToString() == StringTable.Decode(353074).ToString())
				{
					d++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 6]).get_Value(System.Type.Missing).ToString() == StringTable.Decode(353081))
				{
					d++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[9, 6]).get_Value(System.Type.Missing).ToString() == StringTable.Decode(353088))
				{
					d++;
				}
				// Comparing in R1C1 form makes a formula copied down the column read as identical
				// text, so this shows rows 8 and 9 were filled from row 7.
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 6]).FormulaR1C1.ToString() == ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 6]).FormulaR1C1.ToString())
				{
					d++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 6]).FormulaR1C1.ToString() == ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[9, 6]).FormulaR1C1.ToString())
				{
					d++;
				}
				// The decoded substring is removed from both the formula and the expected
				// fragment, so matching ignores that text; a positive InStr result counts as
				// containing the fragment.
				if (MaintenanceRunner.InStr(1, ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 6]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), ""), StringTable.Decode(353095).Replace(StringTable.Decode(20656), ""), 1) > 0)
				{
					d++;
				}
				if (MaintenanceRunner.InStr(1, ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 6]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), ""), StringTable.Decode(353108).Replace(StringTable.Decode(20656), ""), 1) > 0)
				{
					d++;
				}
				if (MaintenanceRunner.InStr(1, ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 6]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), ""), StringTable.Decode(353121).Replace(StringTable.Decode(20656), ""), 1) > 0)
				{
					d++;
				}
				if (MaintenanceRunner.InStr(1, ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 6]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), ""), StringTable.Decode(353134).Replace(StringTable.Decode(20656), ""), 1) > 0)
				{
					d++;
				}
				// Group one has nine checks (three values, two formula equalities, four
				// fragments), so every one must pass.
				if (d == 9)
				{
					num++;
				}
				else
				{
					checked
					{
						return 0;
					}
				}
				// Group two repeats the pattern for column 8 with three values, two equalities and
				// three fragments, for eight checks in all.
				d = 0;
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 8]).get_Value(System.Type.Missing).ToString() == StringTable.Decode(353147))
				{
					d++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 8]).get_Value(System.Type.Missing).ToString() == StringTable.Decode(353158))
				{
					d++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[9, 8]).get_Value(System.Type.Missing).ToString() == StringTable.Decode(353167))
				{
					d++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 8]).FormulaR1C1.ToString() == ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 8]).FormulaR1C1.ToString())
				{
					d++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 8]).FormulaR1C1.ToString() == ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[9, 8]).FormulaR1C1.ToString())
				{
					d++;
				}
				if (MaintenanceRunner.InStr(1, ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 8]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), ""), StringTable.Decode(353134).Replace(StringTable.Decode(20656), ""), 1) > 0)
				{
					d++;
				}
				if (MaintenanceRunner.InStr(1, ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 8]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), ""), StringTable.Decode(353108).Replace(StringTable.Decode(20656), ""), 1) > 0)
				{
					d++;
				}
				// Unlike the two fragments above, this one is not stripped of the decoded
				// substring, so it must appear in the stripped formula as it is.
				if (MaintenanceRunner.InStr(1, ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 8]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), ""), StringTable.Decode(74254), 1) > 0)
				{
					d++;
				}
				if (d == 8)
				{
					num++;
				}
				else
				{
					checked
					{
						return 0;
					}
				}
				d = 0;
				// Column 9 has no value checks, only the formula equalities for rows 8 and 9 and
				// fragment tests on row 7.
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 9]).FormulaR1C1.ToString() == ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[8, 9]).FormulaR1C1.ToString())
				{
					d++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 9]).FormulaR1C1.ToString() == ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[9, 9]).FormulaR1C1.ToString())
				{
					d++;
				}
				// Either of the two fragments satisfies this check, so it adds at most 1.
				if (MaintenanceRunner.InStr(1, ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 9]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), ""), StringTable.Decode(353176), 1) > 0 || MaintenanceRunner.InStr(1, ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 9]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), ""), StringTable.Decode(353185), 1) > 0)
				{
					d++;
				}
				if (MaintenanceRunner.InStr(1, ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[7, 9]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), ""), StringTable.Decode(35090), 1) > 0)
				{
					d++;
				}
				// The fixed 3 stands in the score for the three value checks the other groups
				// have, so the target of 7 still needs all four column 9 checks: 4 + 3 = 7.
				checked
				{
					d += 3;
				}
				if (d == 7)
				{
					num++;
				}
				else
				{
					return 0;
				}
				// By this point num is 3, because every group had to pass to get here; the text
				// argument is the digit 6.
				if (ResultReporter.Report(questionId, num, 6.ToString().Trim()))
				{
					return 1;
				}
			}
			return 0;
		}

		/// <summary>
		/// Compares a grid of formulas on the first sheet with the same cells on the third sheet
		/// and reports 1 if every sampled cell matches.
		/// </summary>
		public static int CompareWithTemplateSheet(int questionId)
		{
			int score = 0;
			int row = 0;
			int column = 0;
			// The first sheet's name is read before the checks and sent to Report as the text
			// argument, even when the score stays 0.
			string sheetName = "";
			if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
			{
				sheetName = ((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Name;
				// If the name rule fails, the loop is skipped and score = 0 is still reported.
				if (!((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Name.Contains(sheetName) && ((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Name.Contains(sheetName))
				{
					score = 0;
					row = 1;
					checked
					{
						// Both loops step by 4 from 1 to 23, visiting rows and columns 1, 5, 9,
						// 13, 17 and 21, so 36 cells are compared.
						for (int lastRow = 23; row <= lastRow; row += 4)
						{
							column = 1;
							for (int lastColumn = 23; column <= lastColumn; column += 4)
							{
								// Cells are compared as R1C1 formula text, so a constant must
								// match exactly and a formula must match in its relative form.
								if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row, column]).FormulaR1C1.ToString() != ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[3]).Cells[row, column]).FormulaR1C1.ToString())
								{
									return 0;
								}
							}
						}
					}
					// The score only reaches 1 after all 36 comparisons pass, since any mismatch
					// has already returned 0 without reporting.
					score++;
				}
				// Report is reached with score 0 when the sheet name rule fails, or with 1 after a
				// full grid match.
				if (ResultReporter.Report(questionId, score, sheetName.ToString().Trim()))
				{
					return 1;
				}
			}
			return 0;
		}

		/// <summary>
		/// Counts how many of the eight cells in row 9, columns 4 to 11, on the first sheet hold
		/// the same expected formula, from 0 to 8.
		/// </summary>
		public static int CountMatchingRowCells(int questionId)
		{
			int num = 0;
			int sheetIndex = 1;
			if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
			{
				// Each cell is compared with one decoded formula after the decoded substring is
				// removed from both sides, so that text is ignored; each of the eight comparisons
				// adds at most 1.
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetIndex]).Cells[9, 4]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(345791).Replace(StringTable.Decode(20656), ""))
				{
					num++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetIndex]).Cells[9, 5]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(345791).Replace(StringTable.Decode(20656), ""))
				{
					num++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetIndex]).Cells[9, 6]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(345791).Replace(StringTable.Decode(20656), ""))
				{
					num++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetIndex]).Cells[9, 7]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(345791).Replace(StringTable.Decode(20656), ""))
				{
					num++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetIndex]).Cells[9, 8]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(345791).Replace(StringTable.Decode(20656), ""))
				{
					num++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetIndex]).Cells[9, 9]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(345791).Replace(StringTable.Decode(20656), ""))
				{
					num++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetIndex]).Cells[9, 10]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(345791).Replace(StringTable.Decode(20656), ""))
				{
					num++;
				}
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetIndex]).Cells[9, 11]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "") == StringTable.Decode(345791).Replace(StringTable.Decode(20656), ""))
				{
					num++;
				}
				// The text argument is three times the count, so 5 matching cells send a score of
				// 5 and the text "15"; checked arithmetic cannot overflow here because num is at
				// most 8.
				if (ResultReporter.Report(questionId, num, checked(num + num + num).ToString().Trim()))
				{
					return 1;
				}
			}
			return 0;
		}
	}
}
