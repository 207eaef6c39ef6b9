/*
 * Scores the active worksheet of the open Excel workbook by counting how many fixed cells hold the
 * expected contents, then passes that count to a reporter. Nine row-1 header cells are compared as
 * text against strings from StringTable.Decode. One hundred body cells are compared as numbers
 * against literal values, so the count d runs from 0 to 109. Every check is independent and adds
 * one point, and no check stops the others. The method returns 1 only when ResultReporter.Report
 * accepts the result, and 0 when no workbook is open, no workbook is active, or the report is
 * declined.
 */
using Microsoft.Office.Interop.Excel;
using System;
namespace Validation
{
	partial class WorkbookValidator
	{

		/// <summary>
		/// No check uses taskNumber; it is only passed to ResultReporter.Report so the score is
		/// recorded against that task. The return value is a success flag, not the score: callers
		/// get 1 or 0 and never d itself.
		/// </summary>
		public static int ValidateActiveSheet(int taskNumber)
		{
			// d gains one point per matching cell. It starts at zero here, so the paths that find
			// no workbook leave it untouched and the method returns 0 without reporting anything.
			int d = 0;
			// This guards the COM reads below. With an empty Workbooks collection there is no
			// sheet to read, so the method goes straight to returning 0 and Report is never
			// called.
			if (ExcelHost.Application2.Workbooks.Count > 0)
			{
				// "is object" is a null test on the active workbook; a null here also skips every
				// check and the report, and the method yields 0.
				if (ExcelHost.ActiveWorkbook is object)
				{
					// Resets the score just before the checks, so the total reported below is
					// exactly the number of checks that matched in this call.
					d = 0;
					// Header checks read the cell's Value as text, so an empty header cell simply
					// does not score. The comparison is ordinal and case-sensitive, so the header
					// text must match the decoded string exactly.
					if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 1]).Value) == StringTable.Decode(394331))
					{
						d += 1;
					}

					// Convert.ToString formats a numeric cell with the current culture, so a
					// header cell that holds a number is compared as that formatted text.
					if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 2]).Value) == StringTable.Decode(394608))
					{
						d += 1;
					}

					if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 3]).Value) == StringTable.Decode(394318))
					{
						d += 1;
					}

					if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 4]).Value) == StringTable.Decode(394621))
					{
						d += 1;
					}

					if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 5]).Value) == StringTable.Decode(394305))
					{
						d += 1;
					}

					// The header checks cover columns 1 to 5, then 8, 11, 13 and 15 of row 1.
					// Columns 6, 7, 9, 10, 12 and 14 are not read, so text there neither adds nor
					// removes points.
					if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 8]).Value) == StringTable.Decode(394292))
					{
						d += 1;
					}

					if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 11]).Value) == StringTable.Decode(394279))
					{
						d += 1;
					}

					if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 13]).Value) == StringTable.Decode(394253))
					{
						d += 1;
					}

					// Last of the nine header checks; a sheet whose headers all match already has
					// d = 9 before any numeric cell is read.
					if (Convert.ToString((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 15]).Value) == StringTable.Decode(394227))
					{
						d += 1;
					}

					// Each numeric check takes the cell's Value as a double, so only a cell holding
					// a number can score; an empty cell or text is a miss.
					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1195, 10]).Value as double?) == 39d)
					{
						// Cells takes [row, column], both 1-based, so this reads row 1195, column
						// 10 (J). Each check fetches ActiveWorkbook.ActiveSheet again through COM
						// and casts it to Worksheet, so the checks assume the active sheet is a
						// worksheet for the whole call.
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[307, 15]).Value as double?) == -47d)
					{
						d += 1;
					}

					// C# has no octal prefix, so 07 is a plain decimal literal and this reads
					// column 7 (G). The same holds for the other zero-padded columns such as 04
					// and 03.
					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1381, 07]).Value as double?) == 48d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[435, 3]).Value as double?) == 16d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[647, 04]).Value as double?) == 23d)
					{
						d += 1;
					}

					// The test is exact double equality on the cell's Value. For a formula cell
					// that Value is the computed result, so a formula giving 14 scores here, but
					// 14.0000001 does not.
					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[827, 4]).Value as double?) == 14d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1171, 08]).Value as double?) == 49d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1025, 11]).Value as double?) == 30d)
					{
						d += 1;
					}

					// Negative targets behave the same way. A cell holding -1 unboxes to -1.0 and
					// matches, while an empty cell gives null, and null == -1d is false.
					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1272, 13]).Value as double?) == -1d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[332, 9]).Value as double?) == 49d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[120, 15]).Value as double?) == -40d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1211, 8]).Value as double?) == -46d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1319, 10]).Value as double?) == 33d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1060, 2]).Value as double?) == -17d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[378, 15]).Value as double?) == 38d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[856, 2]).Value as double?) == 15d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1030, 9]).Value as double?) == -39d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[681, 13]).Value as double?) == -16d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[463, 2]).Value as double?) == 37d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[122, 13]).Value as double?) == -35d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[388, 3]).Value as double?) == -40d)
					{
						d += 1;
					}

					// The row order of the checks does not matter: each one adds to d on its own,
					// so moving a check changes nothing but its position.
					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[542, 12]).Value as double?) == 6d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[512, 7]).Value as double?) == -30d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[230, 11]).Value as double?) == 14d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1367, 14]).Value as double?) == 38d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[423, 11]).Value as double?) == 14d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[27, 9]).Value as double?) == 21d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1204, 3]).Value as double?) == 3d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1186, 15]).Value as double?) == 43d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[779, 4]).Value as double?) == -25d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[128, 11]).Value as double?) == 3d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1122, 9]).Value as double?) == -7d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[554, 07]).Value as double?) == 12d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[500, 03]).Value as double?) == -28d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1301, 07]).Value as double?) == -15d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1369, 10]).Value as double?) == 31d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1423, 12]).Value as double?) == 7d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[652, 12]).Value as double?) == 26d)
					{
						d += 1;
					}

					// Row 1152, column 15 with target -31 is checked again further down with the
					// same value, so a match here is counted twice.
					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1152, 15]).Value as double?) == -31d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1382, 15]).Value as double?) == 48d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[237, 11]).Value as double?) == -15d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[732, 9]).Value as double?) == -22d)
					{
						d += 1;
					}

					// This repeats the earlier check on row 1152, column 15 against -31. The two
					// checks always agree, so that cell adds either 0 or 2 to d.
					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1152, 15]).Value as double?) == -31d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[905, 10]).Value as double?) == 4d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[683, 5]).Value as double?) == 34d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[916, 12]).Value as double?) == -49d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1388, 10]).Value as double?) == 46d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[735, 9]).Value as double?) == 47d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[938, 12]).Value as double?) == -48d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1311, 10]).Value as double?) == -37d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1318, 11]).Value as double?) == 17d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[474, 15]).Value as double?) == -22d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[424, 11]).Value as double?) == 10d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1202, 2]).Value as double?) == 35d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[514, 6]).Value as double?) == -24d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[779, 2]).Value as double?) == -46d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[553, 12]).Value as double?) == 41d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1306, 4]).Value as double?) == -20d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[916, 6]).Value as double?) == 31d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1112, 7]).Value as double?) == 4d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[980, 5]).Value as double?) == -7d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[18, 10]).Value as double?) == 3d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[82, 1]).Value as double?) == -1d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[490, 9]).Value as double?) == -15d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[354, 5]).Value as double?) == 45d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[162, 6]).Value as double?) == 15d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[936, 15]).Value as double?) == 3d)
					{
						d += 1;
					}

					// Adding or removing a check changes the maximum score and therefore what the
					// reporter receives; this method never scales d against a fixed total.
					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1232, 5]).Value as double?) == 2d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[62, 10]).Value as double?) == 45d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[742, 11]).Value as double?) == 7d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[520, 11]).Value as double?) == 4d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[716, 5]).Value as double?) == 10d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[487, 14]).Value as double?) == 18d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[694, 7]).Value as double?) == 26d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1242, 13]).Value as double?) == -7d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1121, 13]).Value as double?) == 29d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[252, 9]).Value as double?) == 38d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1130, 12]).Value as double?) == 25d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1130, 13]).Value as double?) == -36d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1183, 14]).Value as double?) == -45d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1473, 11]).Value as double?) == -26d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[97, 3]).Value as double?) == 36d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[576, 8]).Value as double?) == 35d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1441, 13]).Value as double?) == -13d)
					{
						d += 1;
					}

					// The body checks read rows 10 to 1473 and columns 1 to 15 (A to O); this is
					// the lowest row read outside the header.
					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[10, 03]).Value as double?) == 37d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[816, 9]).Value as double?) == -2d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[91, 3]).Value as double?) == 15d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[491, 3]).Value as double?) == -46d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1210, 12]).Value as double?) == 24d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[440, 4]).Value as double?) == 30d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1051, 10]).Value as double?) == 25d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[231, 5]).Value as double?) == -37d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1169, 12]).Value as double?) == 42d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1302, 1]).Value as double?) == -20d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[454, 7]).Value as double?) == -38d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[614, 1]).Value as double?) == -42d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[969, 9]).Value as double?) == 10d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1165, 13]).Value as double?) == -12d)
					{
						d += 1;
					}

					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[660, 6]).Value as double?) == -20d)
					{
						d += 1;
					}

					// Last body check. After it runs, d holds the full count: at most 9 header
					// points plus 100 numeric points, and the repeated check is one of the
					// hundred.
					if (((object)((Range)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[400, 5]).Value as double?) == -21d)
					{
						d += 1;
					}

					// Report is called once for every call that reaches this line, whatever the
					// score, including 0. The third argument is three times the score as text:
					// with d = 40 the sum 40 + 40 + 40 gives "120", and a full score of 109 gives
					// "327".
					if (ResultReporter.Report(taskNumber, d, (d + d + d).ToString().Trim()))
					{
						// Success comes from what Report returns, not from d, so even a full score
						// returns 0 if Report returns false.
						return 1;
					}
				}
			}

			// Reached when no workbook is open, when the active workbook is null, or when Report
			// returns false; callers cannot tell these cases apart from the return value.
			return 0;
		}

	}

}
