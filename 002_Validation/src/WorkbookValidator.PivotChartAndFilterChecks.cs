/*
 * Scores a set of checks against the workbook open in ExcelHost: each public method inspects fixed
 * cells, formulas, colors, a pivot chart, an autofilter or used ranges, and awards at most one
 * point. Every method has the same shape. Nested conditions that must all hold raise score from 0
 * to 1, then ResultReporter.Report receives the task index, the score and the score plus a
 * per-method offset as text, and the method returns 1 when Report returns true, else 0. The
 * methods share no state beyond the active workbook, so they can run in any order; only the
 * autofilter and used-range checks catch exceptions.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace Validation
{
	internal partial class WorkbookValidator
	{
		/// <summary>
		/// Passes only if cells J1 to J4 of "Centro Venda" begin with the four prefixes in order;
		/// one mismatch leaves score at 0.
		/// </summary>
		public static int CheckTenColumnPrefixes(int taskIndex)
		{
			int score = 0;
			// The current culture's decimal separator is swapped for "." before comparing, so the
			// text is compared the same way under any culture.
			if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Centro Venda"]).Cells[(object)1, (object)10]).Value2).ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".")
				.StartsWith("CORPF1-"))
			{
				if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Centro Venda"]).Cells[(object)2, (object)10]).Value2).ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".")
					.StartsWith("CORPF2-"))
				{
					if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Centro Venda"]).Cells[(object)3, (object)10]).Value2).ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".")
						.StartsWith("VP-"))
					{
						if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Centro Venda"]).Cells[(object)4, (object)10]).Value2).ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".")
							.StartsWith("FRT-"))
						{
							score++;
						}
					}
				}
			}
			// The third argument is the score plus a fixed offset, so a pass sends "46" and a fail
			// sends "45".
			if (ResultReporter.Report(taskIndex, score, (score + 45).ToString()))
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Passes only when J3 has the given fill color and J1, J2 and J4 all have some other
		/// color.
		/// </summary>
		public static int CheckTenColumnColors(int taskIndex)
		{
			int score = 0;
			// Interior.Color is boxed and compared as its decimal string, so the literal must
			// match that exact text.
			if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Centro Venda"]).Cells[(object)1, (object)10]).Interior.Color).ToString() != "14149055")
			{
				if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Centro Venda"]).Cells[(object)2, (object)10]).Interior.Color).ToString() != "14149055")
				{
					if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Centro Venda"]).Cells[(object)3, (object)10]).Interior.Color).ToString() == "14149055")
					{
						if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Centro Venda"]).Cells[(object)4, (object)10]).Interior.Color).ToString() != "14149055")
						{
							score++;
						}
					}
				}
			}
			if (ResultReporter.Report(taskIndex, score, (score + 5).ToString()))
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Works on the first sheet, its first pivot table and the chart on its first shape; a
		/// missing one throws here, since this method catches nothing.
		/// </summary>
		public static int CheckPivotChart(int taskIndex)
		{
			int score = 0;
			Worksheet worksheet = (Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)1];
			PivotTable pivotTable = (PivotTable)(object)((_Worksheet)worksheet).PivotTables((object)1);
			Microsoft.Office.Interop.Excel.Chart chart = ((_Worksheet)worksheet).Shapes.Item((object)1).Chart;
			// Matching by name ties the chart to this particular pivot table rather than to any
			// pivot table on the sheet.
			if (((_Chart)chart).PivotLayout.PivotTable.Name == pivotTable.Name)
			{
				// Layout must be exactly one column field, one row field and two data fields.
				if (((PivotFields)(object)pivotTable.get_ColumnFields(Type.Missing)).Count == 1)
				{
					if (((PivotFields)(object)pivotTable.get_RowFields(Type.Missing)).Count == 1)
					{
						if (((PivotFields)(object)pivotTable.get_DataFields(Type.Missing)).Count == 2)
						{
							// The chart needs exactly two series, and both must be line charts.
							if (((SeriesCollection)(object)((_Chart)chart).SeriesCollection(Type.Missing)).Count == 2)
							{
								if (((Series)(object)((_Chart)chart).SeriesCollection((object)1)).ChartType == XlChartType.xlLine)
								{
									if (((Series)(object)((_Chart)chart).SeriesCollection((object)2)).ChartType == XlChartType.xlLine)
									{
										// The two series names are joined and lowercased, so "cp1"
										// and "cp2" may appear in either name and in any case; a
										// single series named "CP1 CP2" also satisfies both tests.
										if ((((Series)(object)((_Chart)chart).SeriesCollection((object)1)).Name + ((Series)(object)((_Chart)chart).SeriesCollection((object)2)).Name).ToLower().Contains("cp1"))
										{
											if ((((Series)(object)((_Chart)chart).SeriesCollection((object)1)).Name + ((Series)(object)((_Chart)chart).SeriesCollection((object)2)).Name).ToLower().Contains("cp2"))
											{
												// A numeric 1 in J2 becomes "1" through ToString, so
												// a value of 1.0 also passes.
												if (((object)((Range)(object)((_Worksheet)worksheet).Cells[(object)2, (object)10]).Value2).ToString() == "1")
												{
													score++;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			if (ResultReporter.Report(taskIndex, score, (score + 97).ToString()))
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Compares A9 of "Contexto" on both its formula text and its displayed value.
		/// </summary>
		public static int CheckCellNineOne(int taskIndex)
		{
			int score = 0;
			// Every "=" and newline is stripped, not just the leading sign, before an exact
			// comparison with the expected text.
			if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Contexto"]).Cells[(object)9, (object)1]).Formula).ToString().Replace("=", "")
				.Replace("\n", "") == "MÉDIA DE FUNCIONÁRIOS POR CENTRO DE COMUNICAÇÃO")
			{
				if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Contexto"]).Cells[(object)9, (object)1]).get_Value(Type.Missing)).ToString() == "PF1")
				{
					score++;
				}
			}
			if (ResultReporter.Report(taskIndex, score, (score + 34).ToString()))
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Same pattern for B14, but the value only has to start with "Taxa".
		/// </summary>
		public static int CheckCellFourteenTwo(int taskIndex)
		{
			int score = 0;
			if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Contexto"]).Cells[(object)14, (object)2]).Formula).ToString().Replace("=", "")
				.Replace("\n", "") == "TAXA DE LATERALIDADE POR CENTRO DE COMUNICAÇÃO")
			{
				if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Contexto"]).Cells[(object)14, (object)2]).get_Value(Type.Missing)).ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".")
					.StartsWith("Taxa"))
				{
					score++;
				}
			}
			if (ResultReporter.Report(taskIndex, score, (score + 67).ToString()))
			{
				return 1;
			}
			return 0;
		}

		public static int CheckCellTenTwo(int taskIndex)
		{
			int score = 0;
			// Uses Contains, so extra text around the expected phrase in B10's formula still
			// passes.
			if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Contexto"]).Cells[(object)10, (object)2]).Formula).ToString().Replace("=", "")
				.Replace("\n", "")
				.Contains("TAXA DE LATERALIDADE NO BR"))
			{
				if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Contexto"]).Cells[(object)10, (object)2]).get_Value(Type.Missing)).ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".")
					.StartsWith("Taxa"))
				{
					score++;
				}
			}
			if (ResultReporter.Report(taskIndex, score, (score + 98).ToString()))
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Checks B5 and B6 on the "Índices" sheet; B5 must match its literal text exactly.
		/// </summary>
		public static int CheckSecondSheetCells(int taskIndex)
		{
			int score = 0;
			if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Índices"]).Cells[(object)5, (object)2]).get_Value(Type.Missing)).ToString() == "2021-03")
			{
				// Under a comma-decimal culture "0,00041" becomes "0.00041", which starts with
				// "0.0004" and passes.
				if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Índices"]).Cells[(object)6, (object)2]).get_Value(Type.Missing)).ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".")
					.StartsWith("0.0004"))
				{
					score++;
				}
			}
			if (ResultReporter.Report(taskIndex, score, (score + 44).ToString()))
			{
				return 1;
			}
			return 0;
		}

		public static int CheckCellTwoNine(int taskIndex)
		{
			int score = 0;
			// Prefix match: 0.0123 gives "0.0123" and passes, while 0.1 gives "0.1" and fails.
			if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)1]).Cells[(object)2, (object)9]).Value2).ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".")
				.StartsWith("0.01"))
			{
				score++;
			}
			if (ResultReporter.Report(taskIndex, score, (score + 41).ToString()))
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Checks the autofilter state of the first list object on the first sheet, together with
		/// two result cells in column I.
		/// </summary>
		public static int CheckAutoFilterCriteria(int taskIndex)
		{
			int score = 0;
			Worksheet sheet = (Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)1];
			Range firstCell = (Range)(object)((_Worksheet)sheet).Cells[(object)2, (object)9];
			Range secondCell = (Range)(object)((_Worksheet)sheet).Cells[(object)3, (object)9];
			// Any exception, such as a missing list object or filter index, is swallowed, leaving
			// score at 0 so Report still runs.
			try
			{
				if (((_Worksheet)sheet).ListObjects[(object)1].ShowAutoFilter)
				{
					// Filters are indexed from 1 by column of the table; the fifth column must
					// have no active filter.
					if (!((_Worksheet)sheet).ListObjects[(object)1].AutoFilter.Filters[5].On)
					{
						// Columns six and seven must both filter on the criterion "NoSub".
						if (((object)((_Worksheet)sheet).ListObjects[(object)1].AutoFilter.Filters[6].Criteria1).ToString() == "NoSub")
						{
							if (((object)((_Worksheet)sheet).ListObjects[(object)1].AutoFilter.Filters[7].Criteria1).ToString() == "NoSub")
							{
								// I2 must read "Yes" and I3 must read "N/A" with the filter
								// applied.
								if (((object)firstCell.get_Value(Type.Missing)).ToString() == "Yes")
								{
									if (((object)secondCell.get_Value(Type.Missing)).ToString() == "N/A")
									{
										score++;
									}
								}
							}
						}
					}
				}
			}
			catch
			{
			}
			if (ResultReporter.Report(taskIndex, score, (score + 23).ToString()))
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Reads B9 of the first sheet and requires both its formula text and its rounded value to
		/// match.
		/// </summary>
		public static int CheckRoundedCellValue(int taskIndex)
		{
			int score = 0;
			Range cell = (Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)1]).Cells[(object)9, (object)2];
			// The value is parsed before the formula is checked, so a non-numeric B9 throws even
			// when the formula is wrong. Both ToString and double.Parse use the current culture,
			// so the separator stays consistent.
			double roundedValue = Math.Round(double.Parse(((object)cell.get_Value(Type.Missing)).ToString()), 4);
			if (((object)cell.Formula).ToString().Replace("=", "")
				.Replace("\n", "") == "VPMI_12m")
			{
				// Rounding to four places lets 0.000412 and 0.00036 both become 0.0004 and pass.
				if (roundedValue == 0.0004)
				{
					score++;
				}
			}
			if (ResultReporter.Report(taskIndex, score, (score + 84).ToString()))
			{
				return 1;
			}
			return 0;
		}

		public static int CheckCellsFiveSeven(int taskIndex)
		{
			int score = 0;
			Worksheet sheet = (Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)1];
			// G5 must hold the formula "Turnover anualizado" and show "16.68" somewhere in its
			// value. H3 must begin with "0.02". Both are read with the decimal separator as ".".
			Range turnoverCell = (Range)(object)((_Worksheet)sheet).Cells[(object)5, (object)7];
			Range rateCell = (Range)(object)((_Worksheet)sheet).Cells[(object)3, (object)8];
			if (((object)turnoverCell.Formula).ToString().Replace("=", "")
				.Replace("\n", "") == "Turnover anualizado")
			{
				// Contains allows extra digits, so 16.6843 passes.
				if (((object)turnoverCell.get_Value(Type.Missing)).ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".")
					.Contains("16.68"))
				{
					if (((object)rateCell.get_Value(Type.Missing)).ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".")
						.StartsWith("0.02"))
					{
						score++;
					}
				}
			}
			if (ResultReporter.Report(taskIndex, score, (score + 32).ToString()))
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Both used ranges must match their addresses exactly, so a stray value outside them (for
		/// example in L1 of "Centro Venda") makes the address differ and fails the check.
		/// </summary>
		public static int CheckUsedRangeAddress(int taskIndex)
		{
			int score = 0;
			try
			{
				if (((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Centro Venda"]).UsedRange.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == "$A$1:$K$5")
				{
					// A2 is read through Formula, so a constant must equal the expected text
					// exactly, with nothing stripped.
					if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"Centro Venda"]).Cells[(object)2, (object)1]).Formula).ToString() == "Correção administrativa")
					{
						if (((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"INDIV_CORPF"]).UsedRange.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == "$A$1:$AP$40")
						{
							// After separator normalization, a culture showing "=0,1%" yields
							// "=0.1%" and matches.
							if (((object)((Range)(object)((_Worksheet)(Worksheet)(object)((_Workbook)ExcelHost.ActiveWorkbook).Sheets[(object)"INDIV_CORPF"]).Cells[(object)40, (object)5]).Formula).ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".") == "=0.1%")
							{
								score++;
							}
						}
					}
				}
			}
			catch
			{
			}
			if (ResultReporter.Report(taskIndex, score, (score + 38).ToString()))
			{
				return 1;
			}
			return 0;
		}
	}
}
