/*
 * Grades a workbook open in Excel by reading cells, array formulas, names, tables and a chart on
 * its sheets and comparing them with expected strings from StringTable.Decode or numeric
 * thresholds. Each method builds a count, usually 0 or 1, and passes it to ResultReporter.Report
 * together with the task index and a string made from the count plus a per-method constant. The
 * method returns 1 when Report returns true and 0 otherwise. The methods share no state of their
 * own and can be called in any order, but all of them read ExcelHost.ActiveWorkbook.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;

namespace Validation
{
	internal partial class WorkbookValidator
	{
		public static int ValidateItemRows(int taskIndex)
		{
			int num = 0;
			for (int i = 5; i <= 6; i++)
			{
				if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[i, 8].FormulaR1C1.ToString() != StringTable.Decode(432440) || ExcelHost.ActiveWorkbook.Sheets[1].Cells[i, 9].FormulaR1C1.ToString() != StringTable.Decode(432541))
				{
					num++;
				}
			}
			for (int j = 7; j <= 8; j++)
			{
				if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[j, 8].FormulaR1C1.ToString() != StringTable.Decode(432640) || ExcelHost.ActiveWorkbook.Sheets[1].Cells[j, 9].FormulaR1C1.ToString() != StringTable.Decode(432741))
				{
					num++;
				}
			}
			// Turns the mismatch count into a pass flag, so any single bad row fails the task: one
			// mismatched row gives 1, then 0, and Report receives "35".
			if (num == 0)
			{
				num = 1;
			}
			else
			{
				num = 0;
			}
			// For example, a pass sends count 1 and the string "36"; the same num-plus-constant
			// pattern is repeated in every method below with its own constant.
			if (ResultReporter.Report(taskIndex, num, (num + 35).ToString()))
			{
				return 1;
			}
			return 0;
		}

		public static int ValidateFirstCellArray(int taskIndex)
		{
			int num = 0;
			// Both the array formula around A1 and that array's A1-style address must match, so a
			// correct formula entered over the wrong block still fails.
			if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1, 1].CurrentArray.FormulaArray.ToString() == StringTable.Decode(432840) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[1, 1].CurrentArray.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString() == StringTable.Decode(432861))
			{
				num++;
			}
			if (ResultReporter.Report(taskIndex, num, (num + 98).ToString()))
			{
				return 1;
			}
			return 0;
		}

		public static int ValidateNamedRanges(int taskIndex)
		{
			int num = 0;
			// The first branch applies only when StateHolder.AccessVersion matches. Whenever that
			// branch's condition fails, including when the version matches but the other checks do
			// not, the code looks up a second name and expects a different array formula. Both
			// branches expect the same RefersTo text and array address.
			if (StateHolder.AccessVersion.Equals(StringTable.Decode(17179)) && ExcelHost.ActiveWorkbook.Names.Item(StringTable.Decode(432880), Type.Missing, Type.Missing).RefersTo.ToString() == StringTable.Decode(432895) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[1, 1].CurrentArray.FormulaArray.ToString() == StringTable.Decode(432916) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[1, 1].CurrentArray.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString() == StringTable.Decode(351946))
			{
				num++;
			}
			else if (ExcelHost.ActiveWorkbook.Names.Item(StringTable.Decode(432933), Type.Missing, Type.Missing).RefersTo.ToString() == StringTable.Decode(432895) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[1, 1].CurrentArray.FormulaArray.ToString() == StringTable.Decode(432948) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[1, 1].CurrentArray.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString() == StringTable.Decode(351946))
			{
				num++;
			}
			if (ResultReporter.Report(taskIndex, num, (num + 68).ToString()))
			{
				return 1;
			}
			return 0;
		}

		public static int ValidateTopLeftMarker(int taskIndex)
		{
			int num = 0;
			if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[1, 1].CurrentArray.FormulaArray.ToString() == StringTable.Decode(432965) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[1, 1].CurrentArray.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString() == StringTable.Decode(432986))
			{
				num++;
			}
			if (ResultReporter.Report(taskIndex, num, (num + 26).ToString()))
			{
				return 1;
			}
			return 0;
		}

		public static int ValidateG5Text(int taskIndex)
		{
			int num = 0;
			// Text decoded from 92920 is stripped from G5's formula before comparing, and either
			// of two expected forms is accepted.
			if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[5, 7].FormulaArray.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(433005) || ExcelHost.ActiveWorkbook.Sheets[1].Cells[5, 7].FormulaArray.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(433054))
			{
				num++;
			}
			if (ResultReporter.Report(taskIndex, num, (num + 38).ToString()))
			{
				return 1;
			}
			return 0;
		}

		public static int ValidateRow2Array(int taskIndex)
		{
			int num = 0;
			// I2 must belong to an array whose formula and address both match.
			if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[2, 9].CurrentArray.FormulaArray.ToString() == StringTable.Decode(433103) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[2, 9].CurrentArray.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString() == StringTable.Decode(433186))
			{
				num++;
			}
			if (ResultReporter.Report(taskIndex, num, (num + 4).ToString()))
			{
				return 1;
			}
			return 0;
		}

		public static int CountSheetsWithTables(int taskIndex)
		{
			int num = 0;
			// Unlike the other methods, every sheet that meets the conditions adds one, so the
			// count sent to Report can be above 1.
			foreach (object obj in ExcelHost.ActiveWorkbook.Sheets)
			{
				Worksheet worksheet = (Worksheet)obj;
				// Evaluation stops at the first false test, so ListObjects[2] is read only after
				// the count of exactly two is confirmed. The first shape must be a clustered
				// column chart, and A367 must hold the expected formula.
				if (worksheet.ListObjects.Count == 2 && worksheet.ListObjects[1].ListColumns.Count == 4 && worksheet.ListObjects[2].ListColumns.Count == 2 && worksheet.Shapes.Item(1).Chart.ChartType == XlChartType.xlColumnClustered && worksheet.Cells[367, 1].Formula.ToString() == StringTable.Decode(433205))
				{
					num++;
				}
			}
			if (ResultReporter.Report(taskIndex, num, (num + 50).ToString()))
			{
				return 1;
			}
			return 0;
		}

		public static int ValidateValueThresholds(int taskIndex)
		{
			int num = 0;
			// I2's value must be strictly below 35000 after float.Parse, which uses the current
			// culture: 34999.5 passes and 35000 fails. I37 is compared by its value's text, not by
			// a number.
			if (ExcelHost.ActiveWorkbook.Sheets[1].Cells[2, 9].Formula.ToString().StartsWith(StringTable.Decode(433216)) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[37, 9].Formula.ToString().StartsWith(StringTable.Decode(433227)) && float.Parse(ExcelHost.ActiveWorkbook.Sheets[1].Cells[2, 9].get_Value(Type.Missing).ToString()) < 35000f && ExcelHost.ActiveWorkbook.Sheets[1].Cells[37, 9].get_Value(Type.Missing).ToString() == StringTable.Decode(16172))
			{
				num++;
			}
			if (ResultReporter.Report(taskIndex, num, (num + 57).ToString()))
			{
				return 1;
			}
			return 0;
		}

		public static int ValidateRegionPrefixes(int taskIndex)
		{
			int num = 0;
			// The prefix pairs in K5/L5 and K6/L6 are accepted in either column order. The J2
			// value limit and formula check then apply to both orders, because the || is grouped
			// inside the outer parentheses.
			if (((ExcelHost.ActiveWorkbook.Sheets[1].Cells[5, 12].get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(394526)) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[5, 11].get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(70787)) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[6, 12].get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(394548)) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[6, 11].get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(359691))) || ExcelHost.ActiveWorkbook.Sheets[1].Cells[5, 11].get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(394526)) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[5, 12].get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(70787)) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[6, 11].get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(394548)) && ExcelHost.ActiveWorkbook.Sheets[1].Cells[6, 12].get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(359691))) && float.Parse(ExcelHost.ActiveWorkbook.Sheets[1].Cells[2, 10].get_Value(Type.Missing).ToString()) < 200000f && ExcelHost.ActiveWorkbook.Sheets[1].Cells[2, 10].Formula.ToString() == StringTable.Decode(433244))
			{
				num++;
			}
			if (ResultReporter.Report(taskIndex, num, (num + 31).ToString()))
			{
				return 1;
			}
			return 0;
		}

		public static int ValidateFormulaCells(int taskIndex)
		{
			int num = 0;
			Range range = (Range)ExcelHost.ActiveWorkbook.Sheets[1].Cells[1, 3];
			Range range2 = (Range)ExcelHost.ActiveWorkbook.Sheets[1].Cells[1, 4];
			Range range3 = (Range)ExcelHost.ActiveWorkbook.Sheets[1].Cells[4, 7];
			Range range4 = (Range)ExcelHost.ActiveWorkbook.Sheets[1].Cells[5, 7];
			Range range5 = (Range)ExcelHost.ActiveWorkbook.Sheets[1].Cells[6, 7];
			Range range6 = (Range)ExcelHost.ActiveWorkbook.Sheets[1].Cells[9, 7];
			// Six cells must meet minimum values: C1 and D1 at least 3.9, G4 to G6 at least 25,
			// and G9 at least 7.9. Their formulas must also contain expected text, with C1 and D1
			// sharing one expected substring and G4 to G6 sharing another.
			if (float.Parse(range.get_Value(Type.Missing).ToString()) >= 3.9f && float.Parse(range2.get_Value(Type.Missing).ToString()) >= 3.9f && float.Parse(range3.get_Value(Type.Missing).ToString()) >= 25f && float.Parse(range4.get_Value(Type.Missing).ToString()) >= 25f && float.Parse(range5.get_Value(Type.Missing).ToString()) >= 25f && float.Parse(range6.get_Value(Type.Missing).ToString()) >= 7.9f && range.Formula.ToString().Contains(StringTable.Decode(409982)) && range2.Formula.ToString().Contains(StringTable.Decode(409982)) && range3.Formula.ToString().Contains(StringTable.Decode(433269)) && range4.Formula.ToString().Contains(StringTable.Decode(433269)) && range5.Formula.ToString().Contains(StringTable.Decode(433269)) && range6.Formula.ToString().Contains(StringTable.Decode(433284)))
			{
				num++;
			}
			// Sends count 1 and the string "88" when every value and formula check passes, and
			// count 0 with "87" otherwise.
			if (ResultReporter.Report(taskIndex, num, (num + 87).ToString()))
			{
				return 1;
			}
			return 0;
		}
	}
}
