/*
 * Scores an open Excel workbook against fixed expectations: wrap-text flags and the contents of
 * set cells and ranges, one public static method per task. Each method needs at least one open
 * workbook and a non-null active workbook, reads cells through ExcelHost, counts the checks that
 * pass, and hands that count and a derived text to ResultReporter.Report under the caller's task
 * id. A method returns 1 only when Report returns true, and 0 otherwise, including when no
 * workbook is open, when Report is never called. Most text comparisons treat both sides alike:
 * every occurrence of decoded string 20656 is removed, then the text is lowercased and trimmed.
 * Two methods pick their sheet, and all version-aware methods pick their expected values, from
 * StateHolder.AccessVersion.
 */
using System;
namespace Validation {
	internal partial class WorkbookValidator {
		/// <summary>
		/// Scores 0 to 2 from the wrap-text setting of A1 and B1 on the first sheet, each compared
		/// as lowercased text with a decoded string. B1 is examined only after A1 matches, so a
		/// matching B1 on its own scores 0.
		/// </summary>
		public static int CheckHeaderCells(int taskId) {
			int score = 0;
			string wrapText = "";
			if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null) {
				// WrapText comes back as an object and is compared through its lowercased ToString
				// form, not through the 20656-stripping normalization the other methods use.
				if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).WrapText.ToString().ToLower() == StringTable.Decode(22618).ToLower()) {
					wrapText =((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).WrapText.ToString().ToLower();
					score++;
					if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 2]).WrapText.ToString().ToLower() == StringTable.Decode(22598).ToLower()) {
						score++;
					}
				}
				// The reported text is A1's lowercased wrap-text value when A1 matched and an
				// empty string otherwise. Report runs whenever a workbook is open, even with a
				// score of 0.
				if (ResultReporter.Report(taskId, score, wrapText.ToString().Trim())) {
					return 1;
				}
			}
			return 0;
		}
		/// <summary>
		/// Counts the rows among B8:B12 whose normalized R1C1 text starts with one of two
		/// version-specific decoded prefixes, giving a score of 0 to 5.
		/// </summary>
		public static int CountPrefixedRows(int taskId) {
			int score = 0;
			int row = 0;
			Microsoft.Office.Interop.Excel.Worksheet sheet = null;
			Microsoft.Office.Interop.Excel.Range cell = null;
			if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null) {
				score = 0;
				// The sheet is looked up by a decoded name: one name when AccessVersion equals
				// decoded 17179, and another for every other version, including decoded 1986.
				if (StateHolder.AccessVersion == StringTable.Decode(17179)) {
					sheet = ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(355071)];
				} else {
					sheet = ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(355088)];
				}
				row = 8;
				for (; row <= 12; row++) {

					// Three branches: decoded 1986, decoded 17179, and any other version. In each
					// branch a cell counts when its text starts with the first prefix or, failing
					// that, the second. The inner continue skips score++ only when both prefixes
					// fail.
					if (StateHolder.AccessVersion == StringTable.Decode(1986)) {
						cell =(Microsoft.Office.Interop.Excel.Range) sheet.Cells[row, 2];
						if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim().StartsWith(StringTable.Decode(355103).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
							if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim().StartsWith(StringTable.Decode(355180).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
								continue;
							}
						}
						score++;
					} else if (StateHolder.AccessVersion == StringTable.Decode(17179)) {
						cell =(Microsoft.Office.Interop.Excel.Range) sheet.Cells[row, 2];
						if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim().StartsWith(StringTable.Decode(355253).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
							if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim().StartsWith(StringTable.Decode(355326).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
								continue;
							}
						}
						score++;
					} else {
						cell =(Microsoft.Office.Interop.Excel.Range) sheet.Cells[row, 2];
						if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim().StartsWith(StringTable.Decode(355395).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
							if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim().StartsWith(StringTable.Decode(355466).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
								continue;
							}
						}
						score++;
					}
				}
				// The reported text is twice the score, so 3 matching rows yield "6".
				if (ResultReporter.Report(taskId, score, (score + score).ToString().Trim())) {
					return 1;
				}
			}
			return 0;
		}
		/// <summary>
		/// Counts the cells in row 8, columns B through G, whose text starts with one of four
		/// version-specific decoded prefixes, giving a score of 0 to 6.
		/// </summary>
		public static int CountHeaderColumns(int taskId) {
			int score = 0;
			int column = 0;
			Microsoft.Office.Interop.Excel.Worksheet sheet = null;
			Microsoft.Office.Interop.Excel.Range cell = null;
			if (ExcelHost.Application2.Workbooks.Count > 0) {
				if (ExcelHost.ActiveWorkbook != null) {
					score = 0;
					// The sheet is chosen the same way as in CountPrefixedRows: one decoded name
					// for version 17179 and another for all other versions.
					if (StateHolder.AccessVersion == StringTable.Decode(17179)) {
						sheet = ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(355533)];
					} else {
						sheet = ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(355550)];
					}
					column = 2;
					for (; column <= 7; column++) {
						// The cell is fetched once per column, before the version branches, which
						// only differ in their expected prefixes.
						cell =(Microsoft.Office.Interop.Excel.Range) sheet.Cells[8, column];
						if (StateHolder.AccessVersion == StringTable.Decode(17179)) {
							// The cell text also loses every occurrence of decoded string 355565
							// before lowercasing, while the expected prefixes drop only decoded
							// 20656. The versions are tested in the order 17179, then 1986, then
							// any other.
							if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(355565), "").ToLower().Trim().StartsWith(StringTable.Decode(355582).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
								if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(355565), "").ToLower().Trim().StartsWith(StringTable.Decode(355663).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
									if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(355565), "").ToLower().Trim().StartsWith(StringTable.Decode(355732).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
										if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(355565), "").ToLower().Trim().StartsWith(StringTable.Decode(355813).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
											continue;
										}
									}
								}
							}
							score++;
						} else if (StateHolder.AccessVersion == StringTable.Decode(1986)) {
							if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(355565), "").ToLower().Trim().StartsWith(StringTable.Decode(355882).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
								if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(355565), "").ToLower().Trim().StartsWith(StringTable.Decode(355967).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
									if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(355565), "").ToLower().Trim().StartsWith(StringTable.Decode(356040).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
										if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(355565), "").ToLower().Trim().StartsWith(StringTable.Decode(356125).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
											continue;
										}
									}
								}
							}
							score++;
						} else {
							if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(355565), "").ToLower().Trim().StartsWith(StringTable.Decode(356198).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
								if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(355565), "").ToLower().Trim().StartsWith(StringTable.Decode(356277).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
									if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(355565), "").ToLower().Trim().StartsWith(StringTable.Decode(356344).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
										if (!cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(355565), "").ToLower().Trim().StartsWith(StringTable.Decode(356423).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
											continue;
										}
									}
								}
							}
							score++;
						}
					}
					// The reported text is five times the score, so all six columns matching gives
					// "30".
					if (ResultReporter.Report(taskId, score, (score + score + score + score + score).ToString().Trim())) {
						return 1;
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// Scores 0 or 1 from C20 (row 20, column 3) of the active sheet, using two tests, the
		/// second of which runs only when the first fails.
		/// </summary>
		public static int CheckSummaryCell(int taskId) {
			int score = 0;
			Microsoft.Office.Interop.Excel.Range cell = null;
			if (ExcelHost.Application2.Workbooks.Count > 0) {
				if (ExcelHost.ActiveWorkbook != null) {
					score = 0;
					cell =(Microsoft.Office.Interop.Excel.Range) ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[20, 3];
					// First test: the normalized R1C1 text starts with either of two decoded
					// prefixes.
					if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim().StartsWith(StringTable.Decode(356490).Replace(StringTable.Decode(20656), "").ToLower().Trim()) || cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim().StartsWith(StringTable.Decode(356557).Replace(StringTable.Decode(20656), "").ToLower().Trim())) {
						score++;
					}
					// The fallback reads the A1-style Formula instead and removes decoded strings
					// 92920 and 20656. It then requires exact equality with decoded 356634, with
					// no lowercasing or trimming, so this test is case-sensitive.
					if (score == 0) {
						if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(356634)) {
							score++;
						}
					}
					// The reported text is four times the score, so either "0" or "4".
					if (ResultReporter.Report(taskId, score, (score + score + score + score).ToString().Trim())) {
						return 1;
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// Counts the cells in B1:B10 of the active sheet whose normalized R1C1 text equals decoded
		/// 356673 exactly, not as a prefix, and whose number format also passes a check. The score
		/// is 0 to 10.
		/// </summary>
		public static int CountFormattedCells2(int taskId) {
			int score = 0;
			int row = 0;
			Microsoft.Office.Interop.Excel.Worksheet sheet = null;
			Microsoft.Office.Interop.Excel.Range cell = null;
			if (ExcelHost.Application2.Workbooks.Count > 0) {
				if (ExcelHost.ActiveWorkbook != null) {
					score = 0;
					sheet = ExcelHost.ActiveWorkbook.ActiveSheet;

					row = 1;
					for (; row <= 10; row++) {
						cell =(Microsoft.Office.Interop.Excel.Range) sheet.Cells[row, 2];
						if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim() == StringTable.Decode(356673).Replace(StringTable.Decode(20656), "").ToLower().Trim()) {
							// NumberFormat is read only for cells whose content matched. This
							// contains test is case-sensitive and not normalized.
							if (cell.NumberFormat.ToString().Contains(StringTable.Decode(356700))) {
								score++;
							}
						}
					}
					// The reported text is twice the score, so 10 matches give "20".
					if (ResultReporter.Report(taskId, score, (score + score).ToString().Trim())) {
						return 1;
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// Scores 0 to 3 from A1, A2 and A3 of the active sheet, each by exact equality after
		/// normalization. A1 has one accepted value, while A2 and A3 each accept either of two.
		/// </summary>
		public static int CheckTitleCells(int taskId) {
			int score = 0;
			Microsoft.Office.Interop.Excel.Range cell = null;
			if (ExcelHost.Application2.Workbooks.Count > 0) {
				if (ExcelHost.ActiveWorkbook != null) {
					score = 0;
					Microsoft.Office.Interop.Excel.Worksheet sheet =  ExcelHost.ActiveWorkbook.ActiveSheet;
					cell =(Microsoft.Office.Interop.Excel.Range) sheet.Cells[1, 1];
					if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim() == StringTable.Decode(356721).Replace(StringTable.Decode(20656), "").ToLower().Trim()) {
						score++;
					}

					cell =(Microsoft.Office.Interop.Excel.Range) sheet.Cells[2, 1];
					if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim() == StringTable.Decode(356734).Replace(StringTable.Decode(20656), "").ToLower().Trim() || cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim() == StringTable.Decode(356751).Replace(StringTable.Decode(20656), "").ToLower().Trim()) {
						score++;
					}
					cell =(Microsoft.Office.Interop.Excel.Range) sheet.Cells[3, 1];
					if (cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim() == StringTable.Decode(356770).Replace(StringTable.Decode(20656), "").ToLower().Trim() || cell.FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim() == StringTable.Decode(356791).Replace(StringTable.Decode(20656), "").ToLower().Trim()) {
						score++;
					}
					// The reported text is four times the score, so all three titles matching
					// gives "12".
					if (ResultReporter.Report(taskId, score, (score + score + score + score).ToString().Trim())) {
						return 1;
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// Counts the cells in E2:E11 (rows 2 through 11 of column 5) on the active sheet whose
		/// normalized R1C1 text equals decoded 356814 exactly. The score is 0 to 10.
		/// </summary>
		public static int CountColumnFiveMatches(int taskId) {
			int row = 0;
			int score = 0;
			Microsoft.Office.Interop.Excel.Worksheet sheet = null;
			if (ExcelHost.Application2.Workbooks.Count > 0) {
				if (ExcelHost.ActiveWorkbook != null) {
					score = 0;
					sheet =  ExcelHost.ActiveWorkbook.ActiveSheet;

					row = 2;
					for (; row <= 11; row++) {
						if (((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)sheet).Cells[row, 5]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656), "").ToLower().Trim() == StringTable.Decode(356814).Replace(StringTable.Decode(20656), "").ToLower().Trim()) {
							score++;
						}
					}
					// The reported text is three times the score, so 7 matches give "21".
					if (ResultReporter.Report(taskId, score, (score + score + score).ToString().Trim())) {
						return 1;
					}
				}
			}
			return 0;
		}
	}
}
