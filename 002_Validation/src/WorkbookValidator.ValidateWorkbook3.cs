/*
 * Checks the number formats of cells A1 to A4 on the first worksheet of the active Excel workbook,
 * and passes a score for the task to ResultReporter.Report. StateHolder.AccessVersion picks one of
 * four branches, and each branch cleans the format strings and matches them in its own way. The
 * cells are read in order, and each cell is read only if the one before it matched. The result is
 * all or nothing: d is 4 when all four cells match and 0 in every other case.
 */
using System;

namespace Validation 
{
    internal partial class WorkbookValidator 
    { 
		/// <summary>
		/// Returns 1 when ResultReporter.Report accepts the score for taskIndex, and 0 when there
		/// is no open workbook, no active workbook, or Report returns false.
		/// </summary>
		public static int ValidateWorkbook3(int taskIndex) 
		{ 
			 
			// Holds the score, which only ever ends as 0 or 4.
			int d = 0; 
			// Holds the cleaned NumberFormat text of whichever cell is being checked at the
			// moment.
			String e = "";
			// Without an open workbook nothing is reported at all, and the method falls through to
			// return 0.
			if (ExcelHost.Application2.Workbooks.Count > 0) 
			{ 
				// A null active workbook also skips the report, so ActiveWorkbook is dereferenced
				// safely below.
				if (ExcelHost.ActiveWorkbook != null) 
				{ 
					// The branches compare against different sets of expected formats, and an
					// AccessVersion that matches none of them leaves d at 0 but still reaches the
					// report below.
					if (StateHolder.AccessVersion == StringTable.Decode(36425)) 
					{ 
						// Sheets and Cells are 1-based in Excel interop, so Sheets[1] is the first
						// sheet and Cells[1, 1] is A1. The format is trimmed and then has one
						// decoded substring removed before matching.
						e = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).NumberFormat.ToString().Trim().Replace(StringTable.Decode(22459), "");
						// This branch matches by substring, so a format with extra text around the
						// expected part still passes.
						if (e.Contains(StringTable.Decode(350916)) || e.Contains(StringTable.Decode(350933))) 
						{ 
							// The same clean-up is applied to A2, which is read only after A1 has
							// matched.
							e = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).NumberFormat.ToString().Trim().Replace(StringTable.Decode(22459), "");
							if (e.Contains(StringTable.Decode(350952))) 
							{ 
								e = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).NumberFormat.ToString().Trim().Replace(StringTable.Decode(22459), "");
								if (e.Contains(StringTable.Decode(350973)) || e.Contains(StringTable.Decode(350998))) 
								{ 
									e = ((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).NumberFormat.ToString().Trim().Replace(StringTable.Decode(22459), "");
									// A4 accepts three substrings or one exact value, so a format
									// can pass either by containing a part or by matching the
									// whole.
									if (e.Contains(StringTable.Decode(351023)) || e.Contains(StringTable.Decode(351046)) || e.Contains(StringTable.Decode(351071)) || e == StringTable.Decode(351098)) 
									{ 
										// All four increments happen together, so a fully matching
										// sheet scores 4 and there is no partial credit.
										d++;
										d++;
										d++;
										d++;
									} 
								} 
							} 
						} 
					} 
					else if (StateHolder.AccessVersion == StringTable.Decode(1986) || StateHolder.AccessVersion == StringTable.Decode(2416)) 
					{ 
						// Before trimming, the raw format goes through two
						// MaintenanceRunner.Replace calls with empty replacements, which strip two
						// more decoded substrings.
						e = MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).NumberFormat.ToString(), StringTable.Decode(351123), "", 1, -1, 1), StringTable.Decode(351128), "", 1, -1, 1).Trim().Replace(StringTable.Decode(22459), "");
						// Unlike the first branch, A1 must equal one of four values exactly. Two
						// of those values are the substrings the first branch accepted.
						if (e == StringTable.Decode(351143) || e == StringTable.Decode(351160) || e == StringTable.Decode(350916) || e == StringTable.Decode(350933)) 
						{ 
							e = MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).NumberFormat.ToString(), StringTable.Decode(351123), "", 1, -1, 1), StringTable.Decode(351128), "", 1, -1, 1).Trim().Replace(StringTable.Decode(22459), "");
							// A2 is still matched by substring in this branch, against three
							// options.
							if (e.Contains(StringTable.Decode(351179)) || e.Contains(StringTable.Decode(351198)) || e.Contains(StringTable.Decode(350952))) 
							{ 
								e = MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).NumberFormat.ToString(), StringTable.Decode(351123), "", 1, -1, 1), StringTable.Decode(351128), "", 1, -1, 1).Trim().Replace(StringTable.Decode(22459), "");
								if (e.Contains(StringTable.Decode(351215)) || e.Contains(StringTable.Decode(351238))) 
								{ 
									// A4 gets one more substitution after trimming, so the exact
									// comparison below sees the replaced text.
									e = MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).NumberFormat.ToString(), StringTable.Decode(351123), "", 1, -1, 1), StringTable.Decode(351128), "", 1, -1, 1).Trim().Replace(StringTable.Decode(22459), "").Replace(StringTable.Decode(1005), StringTable.Decode(314427));
									// Any one of nine exact values completes the match and scores
									// 4.
									if (e == StringTable.Decode(351263) || e == StringTable.Decode(351286) || e == StringTable.Decode(351311) || e == StringTable.Decode(351332) || e == StringTable.Decode(351355) || e == StringTable.Decode(351023) || e == StringTable.Decode(351046) || e == StringTable.Decode(351098) || e == StringTable.Decode(351384)) 
									{ 
										d++;
										d++;
										d++;
										d++;
									} 
								} 
							} 
						} 
					} 
					else if (StateHolder.AccessVersion == StringTable.Decode(17179)) 
					{ 
						// This branch accepts eight exact A1 formats, but its clean-up is the same
						// as in the previous branch.
						e = MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).NumberFormat.ToString(), StringTable.Decode(351123), "", 1, -1, 1), StringTable.Decode(351128), "", 1, -1, 1).Trim().Replace(StringTable.Decode(22459), "");
						if (e == StringTable.Decode(351407) || e == StringTable.Decode(351426) || e == StringTable.Decode(351143) || e == StringTable.Decode(351160) || e == StringTable.Decode(350916) || e == StringTable.Decode(350933) || e == StringTable.Decode(351447) || e == StringTable.Decode(351466)) 
						{ 
							// From A2 onward, the second stripped substring differs from the one
							// used for A1, so A1 and the later cells are cleaned differently.
							e = MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).NumberFormat.ToString(), StringTable.Decode(351123), "", 1, -1, 1), StringTable.Decode(351487), "", 1, -1, 1).Trim().Replace(StringTable.Decode(22459), "");
							if (e == StringTable.Decode(351502) || e == StringTable.Decode(351525)) 
							{ 
								e = MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).NumberFormat.ToString(), StringTable.Decode(351123), "", 1, -1, 1), StringTable.Decode(351487), "", 1, -1, 1).Trim().Replace(StringTable.Decode(22459), "");
								if (e == StringTable.Decode(351546) || e == StringTable.Decode(351571)) 
								{ 
									e = MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).NumberFormat.ToString(), StringTable.Decode(351123), "", 1, -1, 1), StringTable.Decode(351487), "", 1, -1, 1).Trim().Replace(StringTable.Decode(22459), "");
									if (e == StringTable.Decode(351098) || e == StringTable.Decode(351263) || e == StringTable.Decode(351286) || e == StringTable.Decode(351311) || e == StringTable.Decode(351332) || e == StringTable.Decode(351598) || e == StringTable.Decode(351023) || e == StringTable.Decode(351046)) 
									{ 
										d++;
										d++;
										d++;
										d++;
									} 
								} 
							} 
						} 
					} 
					else if (StateHolder.AccessVersion == StringTable.Decode(2012)) 
					{ 
						// This branch strips yet another substring and then replaces one decoded
						// value with another. The same extra step is applied to A4 but not to A2
						// or A3.
						e = MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1, 1]).NumberFormat.ToString(), StringTable.Decode(351123), "", 1, -1, 1), StringTable.Decode(351625), "", 1, -1, 1).Trim().Replace(StringTable.Decode(22459), "").Replace(StringTable.Decode(16484), StringTable.Decode(35090));
						if (e == StringTable.Decode(351407) || e == StringTable.Decode(351426) || e == StringTable.Decode(351143) || e == StringTable.Decode(351160) || e == StringTable.Decode(350916) || e == StringTable.Decode(350933) || e == StringTable.Decode(351447) || e == StringTable.Decode(351466)) 
						{ 
							e = MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[2, 1]).NumberFormat.ToString(), StringTable.Decode(351123), "", 1, -1, 1), StringTable.Decode(351625), "", 1, -1, 1).Trim().Replace(StringTable.Decode(22459), "");
							if (e == StringTable.Decode(351179) || e == StringTable.Decode(351198)) 
							{ 
								e = MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[3, 1]).NumberFormat.ToString(), StringTable.Decode(351123), "", 1, -1, 1), StringTable.Decode(351625), "", 1, -1, 1).Trim().Replace(StringTable.Decode(22459), "");
								if (e == StringTable.Decode(351640) || e == StringTable.Decode(351675)) 
								{ 
									// After the A4 clean-up, the accepted set matches the previous
									// branch: eight exact values.
									e = MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Cells[4, 1]).NumberFormat.ToString(), StringTable.Decode(351123), "", 1, -1, 1), StringTable.Decode(351625), "", 1, -1, 1).Trim().Replace(StringTable.Decode(22459), "").Replace(StringTable.Decode(16484), StringTable.Decode(35090));
									if (e == StringTable.Decode(351098) || e == StringTable.Decode(351263) || e == StringTable.Decode(351286) || e == StringTable.Decode(351311) || e == StringTable.Decode(351332) || e == StringTable.Decode(351598) || e == StringTable.Decode(351023) || e == StringTable.Decode(351046)) 
									{ 
										d++;
										d++;
										d++;
										d++;
									} 
								} 
							} 
						} 
					} 
					// The report gets d and, as text, twice d. So a full match sends 4 and "8",
					// and any failure sends 0 and "0".
					if (ResultReporter.Report(taskIndex, d, (d + d).ToString().Trim())) 
					{ 
						// The method returns 1 only when Report returns true. A false result falls
						// through to return 0.
						return 1; 
					} 
				} 
			} 
			// Reached when there is no workbook, no active workbook, or the report was not
			// accepted.
			return 0; 
		} 
	} 
}
