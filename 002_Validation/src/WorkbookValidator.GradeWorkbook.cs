/*
 * Grades one question by reopening a workbook under StateHolder.DatabasePath and checking one
 * sheet and its first embedded chart. The active workbook is first saved if its path qualifies,
 * then closed, and ExcelHost.ActiveWorkbook is replaced by the reopened file. Each cell or chart
 * check either calls MaintenanceRunner.MarkPassed with its id, mostly adding one to score, or
 * appends MaintenanceRunner.FailMessage for that id to messages. Results are reported only when
 * StateHolder.Kind2 matches a decoded value or IsBatch is set. In that case a run with no failures
 * reports the entry's MaxScore, and any other run prints the failures with the partial score;
 * every other call returns 0.
 */
using Excel = Microsoft.Office.Interop.Excel;
using Outlook = Microsoft.Office.Interop.Outlook;
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using Accdb = Microsoft.Office.Interop.Access.Dao;
using System.Linq;

namespace Validation
{
	partial class WorkbookValidator
	{
		/// <summary>
		/// Returns the score that was reported or printed, or 0; questionNumber is used only when
		/// passing a clean result to ResultReporter.Report.
		/// </summary>
		public static int GradeWorkbook(int questionNumber)
		{
			// Counts passed checks: nine paired-cell checks (2255–2263), one single-cell check
			// (2264), the series-count check (2272) and seven series checks (2265–2271), for at
			// most 18.
			int score = 0;
			// Holds a file-name fragment, then the sheet name, and only after the sheet is found
			// does it become the accumulator of failure messages.
			string messages = "";
			string formula = "";
			Microsoft.Office.Interop.Excel._Worksheet sheet = null;
			// Shared by the paired-cell checks and set back to false before each one, so a pass
			// never carries over to the next check.
			bool passed = false;
			try
			{
				// string.Compare is culture-sensitive, so the save happens only when the workbook
				// path sorts at or after this prefix; any exception, such as no workbook being
				// active, is swallowed.
				if (string.Compare(ExcelHost.ActiveWorkbook.Path, StateHolder.DatabasePath + StringTable.Decode(269696)) >= 0)
				{
					ExcelHost.ActiveWorkbook.Save();
				}
			}
			catch
			{ }
			try
			{
				// Closes without saving changes; a failure here is also ignored so that grading
				// always goes on to reopen the file.
				ExcelHost.ActiveWorkbook.Close(false, Type.Missing, Type.Missing);
			}
			catch { }
			// Clears the shared slot so OpenWorkbook fills it by ref with the reopened workbook.
			ExcelHost.ActiveWorkbook = null;
			if (StateHolder.AccessVersion == StringTable.Decode(1986))
			{
				messages = StringTable.Decode(36412);
			}
			else
			{
				messages = StringTable.Decode(36430);
			}
			// The path is DatabasePath, two decoded parts around the version fragment, and a
			// suffix that MaintenanceRunner.Choose picks according to whether any ExtendedCheck
			// flag is set; if opening fails, grading is skipped and only the final branch runs.
			if (OpenWorkbook(ref ExcelHost.ActiveWorkbook, StateHolder.DatabasePath + StringTable.Decode(80699)
																						+ messages + StringTable.Decode(80739)
																			 + MaintenanceRunner.Choose(ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour, StringTable.Decode(2656), "")))
			{
				// PrepareWorkbook runs on the reopened workbook before any cell is read; its
				// return value is not consulted afterwards.
				bool prepared = PrepareWorkbook(ref ExcelHost.ActiveWorkbook);
				score = 0;
				// Content and lastDetail are set to the same decoded text before grading starts.
				ProcessTextReader.Content = StringTable.Decode(16172);
				formula = "";
				ProcessTextReader.lastDetail = StringTable.Decode(16172);
				// The sheet name, like the file fragment, depends on StateHolder.AccessVersion.
				if (StateHolder.AccessVersion == StringTable.Decode(1986))
				{
					messages = StringTable.Decode(404727);
				}
				else
				{
					messages = StringTable.Decode(278474);
				}
				// The sheet is looked up in Workbooks[1] of Application2, not through
				// ExcelHost.ActiveWorkbook.
				if (HasSheet(ExcelHost.Application2.Workbooks[1], messages))
				{
					sheet = (Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Workbooks[1].Worksheets[messages];
					messages = "";
					// Finding the sheet marks 2274 without adding to score.
					MaintenanceRunner.MarkPassed(2274, true, true);
					try
					{
						// A paired-cell check passes only if the first cell holds a formula and
						// that formula, with spaces and another decoded substring removed, is
						// longer than 7 characters. Its displayed value must also equal the
						// expected string, the formula must contain a decoded token, and a second
						// cell must show its expected value and also hold a formula. For example,
						// "=A1 + B1" becomes "=A1+B1", only 6 characters long, and fails.
						if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406540)).HasFormula.ToString()))
						{
							formula = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(sheet.get_Range(StringTable.Decode(406540)).Formula.ToString(), false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
							formula = MaintenanceRunner.Replace(formula, StringTable.Decode(92920), "", 1, -1, 1);
							if (formula.Length > 7)
							{
								// Value[Type.Missing].ToString() is compared exactly, so a cell
								// whose displayed text differs in case or formatting fails.
								if (sheet.get_Range(StringTable.Decode(406540)).Value[Type.Missing].ToString() == StringTable.Decode(37284))
								{
									if (MaintenanceRunner.InStr(1, formula, StringTable.Decode(355088), 1) > 0)
									{
										if (sheet.get_Range(StringTable.Decode(404572)).Value[Type.Missing].ToString() == StringTable.Decode(406545))
										{
											if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(404572)).HasFormula.ToString()))
											{
												passed = true;
											}
										}
									}
								}
							}
						}
						// Any exception raised by the checks above, such as a null HasFormula or
						// Value whose ToString throws, lands in the catch and records the same
						// failure id as a plain mismatch.
						if (passed)
						{
							MaintenanceRunner.MarkPassed(2255, true, false);
							++score;
						}
						else
						{
							messages = messages + MaintenanceRunner.FailMessage(2255, false, false, -1);
						}
					}
					catch
					{
						messages = messages + MaintenanceRunner.FailMessage(2255, false, false, -1);
					}
					passed = false;
					try
					{
						// Same rule as the first check on other cells, with the value and token
						// tests joined into one condition.
						if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406552)).HasFormula.ToString()))
						{
							formula = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(sheet.get_Range(StringTable.Decode(406552)).Formula.ToString(), false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
							formula = MaintenanceRunner.Replace(formula, StringTable.Decode(92920), "", 1, -1, 1);
							if (formula.Length > 7)
							{
								if (sheet.get_Range(StringTable.Decode(406552)).Value[Type.Missing].ToString() == StringTable.Decode(57965) && MaintenanceRunner.InStr(1, formula, StringTable.Decode(355088), 1) > 0)
								{
									if (sheet.get_Range(StringTable.Decode(406559)).Value[Type.Missing].ToString() == StringTable.Decode(406566))
									{
										if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406559)).HasFormula.ToString()))
										{
											passed = true;
										}
									}
								}
							}
						}
						if (passed)
						{
							MaintenanceRunner.MarkPassed(2256, true, false);
							++score;
						}
						else
						{
							messages = messages + MaintenanceRunner.FailMessage(2256, false, false, -1);
						}
					}
					catch
					{
						messages = messages + MaintenanceRunner.FailMessage(2256, false, false, -1);
					}
					try
					{
						// From here passed is reset inside the try, which has the same effect as
						// resetting it before the try.
						passed = false;
						if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406573)).HasFormula.ToString()))
						{
							formula = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(sheet.get_Range(StringTable.Decode(406573)).Formula.ToString(), false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
							formula = MaintenanceRunner.Replace(formula, StringTable.Decode(92920), "", 1, -1, 1);
							if (formula.Length > 7)
							{
								if (sheet.get_Range(StringTable.Decode(406573)).Value[Type.Missing].ToString() == StringTable.Decode(26132))
								{
									if (MaintenanceRunner.InStr(1, formula, StringTable.Decode(355088), 1) > 0)
									{
										if (sheet.get_Range(StringTable.Decode(406580)).Value[Type.Missing].ToString() == StringTable.Decode(406587))
										{
											if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406580)).HasFormula.ToString()))
											{
												passed = true;
											}
										}
									}
								}
							}
						}
						if (passed)
						{
							MaintenanceRunner.MarkPassed(2257, true, false);
							++score;
						}
						else
						{
							messages = messages + MaintenanceRunner.FailMessage(2257, false, false, -1);
						}
					}
					catch
					{
						messages = messages + MaintenanceRunner.FailMessage(2257, false, false, -1);
					}
					try
					{
						passed = false;
						if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406594)).HasFormula.ToString()))
						{
							formula = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(sheet.get_Range(StringTable.Decode(406594)).Formula.ToString(), false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
							formula = MaintenanceRunner.Replace(formula, StringTable.Decode(92920), "", 1, -1, 1);
							if (formula.Length > 7)
							{
								if (sheet.get_Range(StringTable.Decode(406594)).Value[Type.Missing].ToString() == StringTable.Decode(26132))
								{
									if (MaintenanceRunner.InStr(1, formula, StringTable.Decode(355088), 1) > 0)
									{
										if (sheet.get_Range(StringTable.Decode(406601)).Value[Type.Missing].ToString() == StringTable.Decode(406608))
										{
											if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406601)).HasFormula.ToString()))
											{
												passed = true;
											}
										}
									}
								}
							}
						}
						if (passed)
						{
							MaintenanceRunner.MarkPassed(2258, true, false);
							++score;
						}
						else
						{
							messages = messages + MaintenanceRunner.FailMessage(2258, false, false, -1);
						}
					}
					catch
					{
						messages = messages + MaintenanceRunner.FailMessage(2258, false, false, -1);
					}
					try
					{
						passed = false;
						if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406615)).HasFormula.ToString()))
						{
							formula = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(sheet.get_Range(StringTable.Decode(406615)).Formula.ToString(), false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
							formula = MaintenanceRunner.Replace(formula, StringTable.Decode(92920), "", 1, -1, 1);
							if (formula.Length > 7)
							{
								// The fifth check reuses the first check's expected strings,
								// applied to different cells.
								if (sheet.get_Range(StringTable.Decode(406615)).Value[Type.Missing].ToString() == StringTable.Decode(37284))
								{
									if (MaintenanceRunner.InStr(1, formula, StringTable.Decode(355088), 1) > 0)
									{
										if (sheet.get_Range(StringTable.Decode(406622)).Value[Type.Missing].ToString() == StringTable.Decode(406545))
										{
											if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406622)).HasFormula.ToString()))
											{
												passed = true;
											}
										}
									}
								}
							}
						}
						if (passed)
						{
							MaintenanceRunner.MarkPassed(2259, true, false);
							++score;
						}
						else
						{
							messages = messages + MaintenanceRunner.FailMessage(2259, false, false, -1);
						}
					}
					catch
					{
						messages = messages + MaintenanceRunner.FailMessage(2259, false, false, -1);
					}
					try
					{
						passed = false;
						if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406629)).HasFormula.ToString()))
						{
							formula = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(sheet.get_Range(StringTable.Decode(406629)).Formula.ToString(), false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
							formula = MaintenanceRunner.Replace(formula, StringTable.Decode(92920), "", 1, -1, 1);
							if (formula.Length > 7)
							{
								// The sixth check expects a different value and formula token from
								// the earlier ones.
								if (sheet.get_Range(StringTable.Decode(406629)).Value[Type.Missing].ToString() == StringTable.Decode(360856))
								{
									if (MaintenanceRunner.InStr(1, formula, StringTable.Decode(406634), 1) > 0)
									{
										if (sheet.get_Range(StringTable.Decode(406645)).Value[Type.Missing].ToString() == StringTable.Decode(406652))
										{
											if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406645)).HasFormula.ToString()))
											{
												passed = true;
											}
										}
									}
								}
							}
						}
						if (passed)
						{
							MaintenanceRunner.MarkPassed(2260, true, false);
							++score;
						}
						else
						{
							messages = messages + MaintenanceRunner.FailMessage(2260, false, false, -1);
						}
					}
					catch
					{
						messages = messages + MaintenanceRunner.FailMessage(2260, false, false, -1);
					}
					try
					{
						passed = false;
						// Checks 2261–2263 do not inspect formula text: both cells only need to
						// hold formulas and show their expected values.
						if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(404588)).HasFormula.ToString()))
						{
							if (sheet.get_Range(StringTable.Decode(404588)).Value[Type.Missing].ToString() == StringTable.Decode(406659))
							{
								if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(404593)).HasFormula.ToString()))
								{
									if (sheet.get_Range(StringTable.Decode(404593)).Value[Type.Missing].ToString() == StringTable.Decode(406668))
									{
										passed = true;
									}
								}
							}
						}
						if (passed)
						{
							MaintenanceRunner.MarkPassed(2261, true, false);
							++score;
						}
						else
						{
							messages = messages + MaintenanceRunner.FailMessage(2261, false, false, -1);
						}
					}
					catch
					{
						messages = messages + MaintenanceRunner.FailMessage(2261, false, false, -1);
					}
					try
					{
						passed = false;
						if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406677)).HasFormula.ToString()))
						{
							if (sheet.get_Range(StringTable.Decode(406677)).Value[Type.Missing].ToString() == StringTable.Decode(26174))
							{
								if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406682)).HasFormula.ToString()))
								{
									if (sheet.get_Range(StringTable.Decode(406682)).Value[Type.Missing].ToString() == StringTable.Decode(406689))
									{
										passed = true;
									}
								}
							}
						}
						if (passed)
						{
							MaintenanceRunner.MarkPassed(2262, true, false);
							++score;
						}
						else
						{
							messages = messages + MaintenanceRunner.FailMessage(2262, false, false, -1);
						}
					}
					catch
					{
						messages = messages + MaintenanceRunner.FailMessage(2262, false, false, -1);
					}
					try
					{
						passed = false;
						if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406698)).HasFormula.ToString()))
						{
							if (sheet.get_Range(StringTable.Decode(406698)).Value[Type.Missing].ToString() == StringTable.Decode(406703))
							{
								if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406710)).HasFormula.ToString()))
								{
									if (sheet.get_Range(StringTable.Decode(406710)).Value[Type.Missing].ToString() == StringTable.Decode(406717))
									{
										passed = true;
									}
								}
							}
						}
						if (passed)
						{
							MaintenanceRunner.MarkPassed(2263, true, false);
							++score;
						}
						else
						{
							messages = messages + MaintenanceRunner.FailMessage(2263, false, false, -1);
						}
					}
					catch
					{
						messages = messages + MaintenanceRunner.FailMessage(2263, false, false, -1);
					}
					// Unlike the earlier checks, 2264 is not wrapped in a try, so an exception
					// reading this cell leaves GradeWorkbook without reporting.
					if (Convert.ToBoolean(sheet.get_Range(StringTable.Decode(406726)).HasFormula.ToString()))
					{
						if (sheet.get_Range(StringTable.Decode(406726)).Value[Type.Missing].ToString() == StringTable.Decode(406733))
						{
							MaintenanceRunner.MarkPassed(2264, true, false);
							++score;
						}
						else
						{
							messages = messages + MaintenanceRunner.FailMessage(2264, false, false, -1);
						}
					}
					else
					{
						messages = messages + MaintenanceRunner.FailMessage(2264, false, false, -1);
					}
					// Only the first shape on the sheet is examined; with no shapes, 2273 fails
					// and none of the chart checks run.
					if (sheet.Shapes.Count >= 1)
					{
						try
						{
							// The property read here serves only as a probe: its value is
							// discarded, and if it throws, the catch records 2273 instead of
							// marking it passed.
							object shapeObject = sheet.Shapes.Item(1).OLEFormat.Object;
							MaintenanceRunner.GetProperty(shapeObject, StringTable.Decode(406742)).ToString();
							MaintenanceRunner.MarkPassed(2273, true, false);
							// The chart is fetched through a late-bound property of the shape's
							// OLE object rather than through the typed interop API.
							Excel.Chart chart = (Excel.Chart)MaintenanceRunner.GetProperty(shapeObject, StringTable.Decode(273277));
							// Exactly three series are required; any other count records only
							// 2272, and the series checks 2265–2271 then produce neither a pass
							// nor a message.
							if (((Excel.SeriesCollection)chart.SeriesCollection(Type.Missing)).Count == 3)
							{
								MaintenanceRunner.MarkPassed(2272, true, false);
								++score;
								// Names are lowercased before comparing, and each series accepts
								// either of two decoded names; series are indexed from 1.
								if (((Excel.Series)chart.SeriesCollection(1)).Name.ToString().ToLower() == StringTable.Decode(406771) || ((Excel.Series)chart.SeriesCollection(1)).Name.ToString().ToLower() == StringTable.Decode(406782))
								{
									MaintenanceRunner.MarkPassed(2265, true, false);
									++score;
								}
								else
								{
									messages = messages + MaintenanceRunner.FailMessage(2265, false, false, -1);
								}
								if (((Excel.Series)chart.SeriesCollection(2)).Name.ToString().ToLower() == StringTable.Decode(406799) || ((Excel.Series)chart.SeriesCollection(2)).Name.ToString().ToLower() == StringTable.Decode(406810))
								{
									MaintenanceRunner.MarkPassed(2266, true, false);
									++score;
								}
								else
								{
									messages = messages + MaintenanceRunner.FailMessage(2266, false, false, -1);
								}
								if (((Excel.Series)chart.SeriesCollection(3)).Name.ToString().ToLower() == StringTable.Decode(406827) || ((Excel.Series)chart.SeriesCollection(3)).Name.ToString().ToLower() == StringTable.Decode(406842))
								{
									MaintenanceRunner.MarkPassed(2267, true, false);
									++score;
								}
								else
								{
									messages = messages + MaintenanceRunner.FailMessage(2267, false, false, -1);
								}
								// Series formulas are lowercased before Contains, so only a
								// decoded token with no uppercase letters can match; series 1
								// needs two tokens, series 2 and 3 one each.
								if (((Excel.Series)chart.SeriesCollection(1)).Formula.ToString().ToLower().Contains(StringTable.Decode(406859)) && ((Excel.Series)chart.SeriesCollection(1)).Formula.ToString().ToLower().Contains(StringTable.Decode(406880)))
								{
									MaintenanceRunner.MarkPassed(2268, true, false);
									++score;
								}
								else
								{
									messages = messages + MaintenanceRunner.FailMessage(2268, false, false, -1);
								}
								if (((Excel.Series)chart.SeriesCollection(2)).Formula.ToString().ToLower().Contains(StringTable.Decode(406903)))
								{
									MaintenanceRunner.MarkPassed(2269, true, false);
									++score;
								}
								else
								{
									messages = messages + MaintenanceRunner.FailMessage(2269, false, false, -1);
								}
								if (((Excel.Series)chart.SeriesCollection(3)).Formula.ToString().ToLower().Contains(StringTable.Decode(406928)))
								{
									MaintenanceRunner.MarkPassed(2270, true, false);
									++score;
								}
								else
								{
									messages = messages + MaintenanceRunner.FailMessage(2270, false, false, -1);
								}
								// Passes only when series 3 is on the secondary axis and series 1
								// and 2 are on the primary axis.
								if (((Excel.Series)chart.SeriesCollection(3)).AxisGroup == Excel.XlAxisGroup.xlSecondary && ((Excel.Series)chart.SeriesCollection(1)).AxisGroup == Excel.XlAxisGroup.xlPrimary && ((Excel.Series)chart.SeriesCollection(2)).AxisGroup == Excel.XlAxisGroup.xlPrimary)
								{
									MaintenanceRunner.MarkPassed(2271, true, false);
									++score;
								}
								else
								{
									messages = messages + MaintenanceRunner.FailMessage(2271, false, false, -1);
								}
							}
							else
							{
								messages = messages + MaintenanceRunner.FailMessage(2272, false, false, -1);
							}
						}
						catch
						{
							// An exception partway through the series checks keeps the passes and
							// score already counted, then adds the 2273 failure.
							messages = messages + MaintenanceRunner.FailMessage(2273, false, false, -1);
						}
					}
					else
					{
						messages = messages + MaintenanceRunner.FailMessage(2273, false, false, -1);
					}
				}
				else
				{
					// Without the sheet, no other check runs and score stays 0.
					messages = messages + MaintenanceRunner.FailMessage(2274, false, false, -1);
				}
			}
			else
			{
				// When the workbook failed to open, messages still holds the version fragment
				// chosen above, and FinalizeErrors builds the error text from it.
				messages = MaintenanceRunner.FinalizeErrors(messages, ref MaintenanceRunner.SharedFlags);
			}
			if (ExcelHost.RunOptions.PerformanceMode)
			{
				// PerformanceMode always zeroes the score, whatever passed.
				score = 0;
			}
			// Outside this condition nothing is reported or printed and the method falls through
			// to return 0.
			if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
			{
				// An empty messages means no check failed; PerformanceMode still forces the
				// failure path so the zero score gets printed.
				if (messages == "" && !ExcelHost.RunOptions.PerformanceMode)
				{
					MaintenanceRunner.CloseOfficeSessions();
					// A clean run returns the entry's MaxScore, not the count of checks: with all
					// 18 checks passed and a MaxScore of 10, for example, 10 is reported.
					score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
					// The text sent is the score followed by messages, which is empty on this
					// path; a false result from Report turns the return value into 0.
					if (ResultReporter.Report(questionNumber, score, score.ToString() + messages))
					{
						return score;
					}
					else
					{
						return 0;
					}
				}
				else
				{
					// On the failure path the accumulated messages go through FinalizeErrors, and
					// in the open-failure case this is their second pass through it.
					messages = MaintenanceRunner.FinalizeErrors(messages, ref MaintenanceRunner.SharedFlags);
					// Copied into object locals because PrintDocument takes ref object parameters,
					// and a ref argument must match the parameter type exactly.
					object application = ExcelHost.Application2;
					object workbook = ExcelHost.ActiveWorkbook;
					// The partial score is printed with the failure text, and Office sessions are
					// closed only after printing, since it still needs the application and
					// workbook.
					MaintenanceRunner.PrintDocument(ref application, ref workbook, messages, score, true, true);
					MaintenanceRunner.CloseOfficeSessions();
					return score;
				}
			}
			// Reached only when neither Kind2 matched nor IsBatch was set, so the computed score
			// is discarded.
			return 0;
		}
	}
}
