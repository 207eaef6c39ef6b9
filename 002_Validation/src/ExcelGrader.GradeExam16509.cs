/*
 * Grades one project of an Excel exam attempt by inspecting the student's workbook through Excel
 * interop. It writes 0 or 1 into each task's Grade under
 * DynamicBinder.Entries[StateHolder.ResultIndex], then sets the project's Grade to the number of
 * tasks above zero. The workbook comes from the running Excel instance, matched by a
 * project-specific path fragment, then saved and polled until Saved; otherwise it is opened from a
 * path under StateHolder.DatabasePath. Each project builds a dictionary keyed by
 * StateHolder.AccessVersion whose arrays hold expected sheet names and values by position, then
 * runs one guarded check per task. Project 2 also reads the registry first, and project 4 loads a
 * second workbook.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Validation
{
	internal partial class ExcelGrader
	{
		/// <summary>
		/// Results are reported only through the DynamicBinder entries; the return value is 0 on
		/// every path. projectNumber is 1-based and indexes Projects[projectNumber - 1]. Values
		/// outside 1 to 5 match no case, so after the workbook lookup and save nothing is graded.
		/// </summary>
		private int GradeExam16509(int taskIndex, int projectNumber)
		{
			// Stays null unless a matching open workbook is found or OpenWorkbook returns one;
			// every project case tests it before grading.
			Workbook workbook = null;
			// Used only by project 4, which needs a second workbook beside the graded one.
			Workbook linkedWorkbook = null;
			// Project 2's Tasks[6] is graded from the registry, not the workbook, and before any
			// Excel work. The case 2 branch never writes Tasks[6] again, so this value carries
			// into that project's total.
			if (projectNumber == 2)
			{
				// Reset first so that a failed registry read leaves the task at 0 instead of an
				// older value.
				DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 0;
				try
				{
					// Both branches read the same key path: a fixed prefix,
					// StateHolder.OfficeVersion, then a fixed suffix. The value name read depends
					// on whether AccessVersion equals the string from StringTable.Decode(17179). A
					// value of 1 or 3 earns the mark. Any other value, or an exception from
					// RegistryHelper, leaves 0. The value is read up to twice per branch, once for
					// each accepted number.
					if (StateHolder.AccessVersion != StringTable.Decode(17179) && (RegistryHelper.ReadValue(string.Concat(StringTable.Decode(202406), StateHolder.OfficeVersion, StringTable.Decode(390059)), StringTable.Decode(390158), StateHolder.UseSecureMode) == 1 || RegistryHelper.ReadValue(string.Concat(StringTable.Decode(202406), StateHolder.OfficeVersion, StringTable.Decode(390059)), StringTable.Decode(390158), StateHolder.UseSecureMode) == 3))
					{
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
					}
					else if (StateHolder.AccessVersion == StringTable.Decode(17179) && (RegistryHelper.ReadValue(string.Concat(StringTable.Decode(202406), StateHolder.OfficeVersion, StringTable.Decode(390059)), StringTable.Decode(390169), StateHolder.UseSecureMode) == 1 || RegistryHelper.ReadValue(string.Concat(StringTable.Decode(202406), StateHolder.OfficeVersion, StringTable.Decode(390059)), StringTable.Decode(390169), StateHolder.UseSecureMode) == 3))
					{
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
					}
				}
				catch
				{
				}
			}
			// Fills workbooks and excelApplication from the running Excel instance. Project 4
			// reuses workbooks later to find its second workbook, so it must stay populated
			// after this call.
			AttachExcel(ref workbooks, ref excelApplication);
			// With no open workbooks the search is skipped and the disk fallback below is used.
			if (workbooks != null && workbooks.Count > 0)
			{
				// Walks the open workbooks in collection order; the first match wins.
				foreach (object item in workbooks)
				{
					Workbook candidate = (Workbook)item;
					// Matching is a substring test on the full path: a fixed fragment followed by
					// the project number, so project 3 looks for that fragment plus "3".
					if (candidate.FullName.Contains(StringTable.Decode(714074) + projectNumber.ToString()))
					{
						workbook = candidate;
						break;
					}
				}
				// If nothing matched, workbook is still null here, so Save throws and the empty
				// catch moves on to the disk fallback.
				try
				{
					// Saving before grading means the checks that read files from disk in project
					// 2 see the current state of the open workbook.
					workbook.Save();
					Stopwatch stopwatch = new Stopwatch();
					stopwatch.Start();
					// Polls Saved every 100 ms for at most 4000 ms, roughly 40 rounds, calling
					// MemoryCleaner.Refresh on each round. A save that has not finished by then is
					// not reported; grading simply continues.
					while (!workbook.Saved && stopwatch.ElapsedMilliseconds < 4000L)
					{
						MemoryCleaner.Refresh();
						Thread.Sleep(100);
					}
					stopwatch.Stop();
				}
				catch
				{
				}
			}
			// Fallback when Excel held no matching workbook.
			if (workbook == null)
			{
				// The path is DatabasePath, a fixed fragment, the project number and a separator
				// string, followed by a file name chosen below.
				string workbookPath = string.Concat(new object[]
				{
					StateHolder.DatabasePath,
					StringTable.Decode(714103),
					projectNumber,
					StringTable.Decode(33990)
				});
				// A non-empty stored Filename for this project is used as the file name. Otherwise
				// a default name built from a fixed string and the project number is used. A fixed
				// suffix is appended in both branches.
				if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename != "")
				{
					workbookPath = workbookPath + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + StringTable.Decode(80728);
				}
				else
				{
					workbookPath = workbookPath + StringTable.Decode(714148) + projectNumber + StringTable.Decode(80728);
				}
				// OpenWorkbook may return null. In that case each case skips its checks, the task
				// grades are not reset, and the total counts whatever Grade values the tasks
				// already hold.
				workbook = OpenWorkbook(workbookPath);
			}
			// Maps an AccessVersion string to an array of expected values. The meaning of each
			// index is fixed within a project case but differs between cases. Looking up an
			// AccessVersion with no entry throws KeyNotFoundException.
			Dictionary<string, object[]> dictionary = new Dictionary<string, object[]>();
			switch (projectNumber)
			{
			case 1:
				if (workbook != null)
				{
					// Index 0 and 1 are the two sheet names, 2 the expected table or name, 3 a
					// file name piece for task 2, 4 the pivot row field and 5 the pivot data
					// field.
					dictionary.Add(StringTable.Decode(1986), new object[]
					{
						StringTable.Decode(273608),
						StringTable.Decode(716738),
						StringTable.Decode(737238),
						StringTable.Decode(273608),
						StringTable.Decode(714310),
						StringTable.Decode(410506)
					});
					dictionary.Add(StringTable.Decode(36425), new object[]
					{
						StringTable.Decode(273608),
						StringTable.Decode(716738),
						StringTable.Decode(737238),
						StringTable.Decode(273608),
						StringTable.Decode(714310),
						StringTable.Decode(737257)
					});
					dictionary.Add(StringTable.Decode(17179), new object[]
					{
						StringTable.Decode(346066),
						StringTable.Decode(716738),
						StringTable.Decode(737284),
						StringTable.Decode(346066),
						StringTable.Decode(353030),
						StringTable.Decode(737305)
					});
					// primarySheet holds the icon-set cells and the pivot table. secondarySheet
					// holds row 35, cell O18 and the trend chart.
					Worksheet primarySheet = null;
					Worksheet secondarySheet = null;
					foreach (object item in workbook.Sheets)
					{
						Worksheet sheet = (Worksheet)item;
						// If several sheets share the name, the last one wins. A sheet that is
						// never matched stays null, so the tasks that use it throw and stay 0.
						if (sheet.Name == dictionary[StateHolder.AccessVersion][0].ToString())
						{
							primarySheet = sheet;
						}
						try
						{
							if (sheet.Name == dictionary[StateHolder.AccessVersion][1].ToString())
							{
								secondarySheet = sheet;
							}
						}
						catch
						{
						}
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
					try
					{
						// Task 0 starts false, so at least one matching item is required. An empty
						// collection, or one holding neither type, fails.
						bool namesMatch = false;
						foreach (object item in workbook.ServerViewableItems)
						{
							ListObject listObject = item as ListObject;
							// The two casts are independent. Whichever one succeeds is checked,
							// and the first mismatch in either form stops the loop with false.
							Name name = item as Name;
							if (listObject != null)
							{
								if (listObject.Name != dictionary[StateHolder.AccessVersion][2].ToString())
								{
									namesMatch = false;
									break;
								}
								namesMatch = true;
							}
							if (name != null)
							{
								if (name.Name != dictionary[StateHolder.AccessVersion][2].ToString())
								{
									namesMatch = false;
									break;
								}
								namesMatch = true;
							}
						}
						if (namesMatch)
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
					try
					{
						// Starts true and is cleared by the first failing cell, so all 20 cells
						// must pass.
						bool iconsMatch = true;
						// Task 1 covers rows 5 to 24 of column D. Each cell's first format
						// condition must be an icon set with the three-flags style. A cell with no
						// condition, or with a condition of another type, throws in the cast; the
						// inner catch counts that as a failure.
						for (int row = 5; row <= 24; row++)
						{
							Range cell = (Range)primarySheet.Cells[row, 4];
							try
							{
								if (((IconSet)((IconSetCondition)cell.FormatConditions[1]).IconSet).ID != XlIconSet.xl3Flags)
								{
									iconsMatch = false;
									break;
								}
							}
							catch
							{
								iconsMatch = false;
								break;
							}
						}
						if (iconsMatch)
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
					try
					{
						// Task 2 checks only that a file exists at DatabasePath plus a fixed
						// fragment, entry 3 and a fixed suffix. The open workbook is not
						// inspected.
						if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + dictionary[StateHolder.AccessVersion][3].ToString() + StringTable.Decode(737344)))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
					try
					{
						// Task 3 covers columns B to M of row 35, twelve cells. Each formula must
						// start with the expected prefix and end with one of two accepted endings.
						// The grade is set to 1 after each passing cell and back to 0 at the first
						// failure, so it ends at 1 only when all twelve pass.
						for (int column = 2; column <= 13; column++)
						{
							Range cell = (Range)secondarySheet.Cells[35, column];
							if ((!cell.Formula.ToString().StartsWith(StringTable.Decode(737355)) || (!cell.Formula.ToString().EndsWith(StringTable.Decode(737374)) && !cell.Formula.ToString().EndsWith(StringTable.Decode(737383)))))
							{
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
								break;
							}
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
					try
					{
						// Task 4 reads O18 (row 18, column 15) and removes one string from its
						// formula. It then requires a prefix, removes that prefix, and requires
						// one of two further prefixes before removing both.
						string formula = ((Range)secondarySheet.Cells[18, 15]).Formula.ToString().Replace(StringTable.Decode(737388), "");
						if (formula.StartsWith(StringTable.Decode(737403)))
						{
							formula = formula.Replace(StringTable.Decode(737403), "");
							if (formula.StartsWith(StringTable.Decode(737418)) || formula.StartsWith(StringTable.Decode(737437)))
							{
								formula = formula.Replace(StringTable.Decode(737437), "").Replace(StringTable.Decode(737418), "");
								// Drops the last two characters, removes another string and splits
								// on a separator, discarding empty pieces. A formula shorter than
								// two characters makes Substring throw, leaving 0.
								string[] parts = formula.Substring(0, formula.Length - 2).Replace(StringTable.Decode(737488), "").Split(new string[]
								{
									StringTable.Decode(33192)
								}, StringSplitOptions.RemoveEmptyEntries);
								// The second-to-last part must equal an expected token. In
								// addition, either the first part starts with one string while the
								// formula contains another, or the first part equals a third
								// string and there are exactly three parts. With fewer than two
								// parts the index is negative and throws, leaving 0.
								if (parts[parts.Length - 2] == StringTable.Decode(737501) && ((parts[0].StartsWith(StringTable.Decode(428151)) && formula.Contains(StringTable.Decode(737512))) || (parts[0].Equals(StringTable.Decode(737537)) && parts.Length == 3)))
								{
									DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
								}
							}
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
					try
					{
						// Task 5 uses the first series of the chart in the sheet's first shape.
						// Its first trendline must be exponential with a Forward2 value of exactly
						// 5.0.
						Series series = (Series)((_Chart)secondarySheet.Shapes.Item(1).Chart).SeriesCollection(1);
						if (((Trendline)series.Trendlines(1)).Type == XlTrendlineType.xlExponential && ((Trendline)series.Trendlines(1)).Forward2 == 5.0)
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 0;
					try
					{
						// Task 6 uses the sheet's first pivot table. It needs exactly one row
						// field, named by entry 4, and exactly one data field, named by entry 5.
						// Each property access fetches PivotTables(1) again through interop.
						if (((PivotFields)((PivotTable)primarySheet.PivotTables(1)).get_RowFields(Type.Missing)).Count == 1 && ((PivotField)((PivotTable)primarySheet.PivotTables(1)).get_RowFields(1)).Name == dictionary[StateHolder.AccessVersion][4].ToString() && ((PivotFields)((PivotTable)primarySheet.PivotTables(1)).get_DataFields(Type.Missing)).Count == 1 && ((PivotField)((PivotTable)primarySheet.PivotTables(1)).get_DataFields(1)).Name.Equals(dictionary[StateHolder.AccessVersion][5].ToString()))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
						}
					}
					catch
					{
					}
				}
				// The project grade is recomputed from zero so repeated runs do not accumulate. It
				// counts every entry in Tasks whose Grade is above zero, including entries this
				// case does not set.
				DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
				foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
				{
					if (task.Grade > 0)
					{
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
					}
				}
				break;

			case 2:
				if (workbook != null)
				{
					// Index 0 names the chart sheet and also builds the package path in task 4.
					// Index 1 is the formula sheet and 2 a third sheet name excluded from the
					// query-sheet search. Index 3 is the expected range address, 4 the connection
					// command text, and 5 and 6 the two header texts.
					dictionary.Add(StringTable.Decode(1986), new object[]
					{
						StringTable.Decode(222125),
						StringTable.Decode(377025),
						StringTable.Decode(135139),
						StringTable.Decode(341286),
						StringTable.Decode(394882)
					});
					dictionary.Add(StringTable.Decode(36425), new object[]
					{
						StringTable.Decode(38243),
						StringTable.Decode(37875),
						StringTable.Decode(38319),
						StringTable.Decode(737544),
						StringTable.Decode(737569),
						StringTable.Decode(737614),
						StringTable.Decode(48196)
					});
					dictionary.Add(StringTable.Decode(17179), new object[]
					{
						StringTable.Decode(38277),
						StringTable.Decode(714692),
						StringTable.Decode(38407),
						StringTable.Decode(737544),
						StringTable.Decode(737635),
						StringTable.Decode(737678),
						StringTable.Decode(48236)
					});
					Worksheet chartSheet = null;
					Worksheet formulaSheet = null;
					Worksheet querySheet = null;
					foreach (object item in workbook.Sheets)
					{
						Worksheet sheet = (Worksheet)item;
						if (sheet.Name == dictionary[StateHolder.AccessVersion][0].ToString())
						{
							chartSheet = sheet;
						}
						if (sheet.Name == dictionary[StateHolder.AccessVersion][1].ToString())
						{
							formulaSheet = sheet;
						}
						try
						{
							// querySheet becomes the last sheet whose name differs from all of
							// entries 0 to 2. If more than one such sheet exists, the later one in
							// tab order is used.
							if (sheet.Name != dictionary[StateHolder.AccessVersion][0].ToString() && sheet.Name != dictionary[StateHolder.AccessVersion][1].ToString() && sheet.Name != dictionary[StateHolder.AccessVersion][2].ToString())
							{
								querySheet = sheet;
							}
						}
						catch
						{
						}
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
					try
					{
						// Task 0 uses the last connection in workbook.Connections, found by its
						// Count. The A1 address of its first range must equal entry 3, and its
						// OLEDB command text must equal entry 4. A query sheet must also exist.
						if (workbook.Connections[workbook.Connections.Count].Ranges[1].get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == dictionary[StateHolder.AccessVersion][3].ToString() && workbook.Connections[workbook.Connections.Count].OLEDBConnection.CommandText.ToString() == dictionary[StateHolder.AccessVersion][4].ToString() && querySheet != null)
						{
							Range firstHeader = (Range)querySheet.Cells[1, 5];
							Range secondHeader = (Range)querySheet.Cells[1, 6];
							// The query sheet's UsedRange must have that same address, and E1 and
							// F1, trimmed, must equal entries 5 and 6. An empty E1 or F1 returns a
							// null value, so ToString throws and the task stays 0.
							if (querySheet.UsedRange.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == dictionary[StateHolder.AccessVersion][3].ToString() && firstHeader.get_Value(Type.Missing).ToString().Trim() == dictionary[StateHolder.AccessVersion][5].ToString() && secondHeader.get_Value(Type.Missing).ToString().Trim() == dictionary[StateHolder.AccessVersion][6].ToString())
							{
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
							}
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
					try
					{
						// Task 1 reads J3 (row 3, column 10).
						Range cell = (Range)formulaSheet.Cells[3, 10];
						string formula = cell.Formula.ToString();
						if (formula.StartsWith(StringTable.Decode(737697)))
						{
							// The prefix and two other strings are removed before splitting on two
							// separators, with empty pieces discarded.
							string[] parts = formula.Replace(StringTable.Decode(737697), "").Replace(StringTable.Decode(100197), "").Replace(StringTable.Decode(22459), "").Split(new string[]
							{
								StringTable.Decode(33192),
								StringTable.Decode(16030)
							}, StringSplitOptions.RemoveEmptyEntries);
							// Passes when exactly five parts remain, two specific tokens are among
							// them, and the computed value starts with an expected string. The
							// order of the parts is not checked.
							if (parts.Length == 5 && parts.Contains(StringTable.Decode(16461)) && parts.Contains(StringTable.Decode(353045)) && cell.get_Value(Type.Missing).ToString().StartsWith(StringTable.Decode(737722)))
							{
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
							}
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
					try
					{
						// Task 2 casts the first condition on D49 to Top10, so a condition of
						// another type throws before the sheet is activated.
						Top10 topRule = (Top10)((Range)formulaSheet.Cells[49, 4]).FormatConditions[1];
						((_Worksheet)formulaSheet).Activate();
						MemoryCleaner.Refresh();
						// Requires rank 5 and a font colour whose string form equals a stored
						// value.
						if (topRule.Rank == 5 && topRule.Font.Color.ToString() == StringTable.Decode(441237))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
					try
					{
						// Task 3 uses the first series of the chart in the first shape on
						// chartSheet.
						Trendlines trendlines = (Trendlines)((Series)((_Chart)chartSheet.Shapes.Item(1).Chart).SeriesCollection(1)).Trendlines(Type.Missing);
						// Item(1) is fetched before Count is checked, so a series with no
						// trendline throws and leaves 0.
						Trendline trendline = trendlines.Item(1);
						// Requires exactly one trendline: a moving average over 2 periods whose
						// line ForeColor RGB equals 65535.
						if (trendlines.Count == 1 && trendline.Period == 2 && trendline.Type == XlTrendlineType.xlMovingAvg && trendline.Format.Line.ForeColor.RGB == 65535)
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
					try
					{
						// Task 4 inspects the saved file rather than the open workbook. It uses a
						// working folder under the user's ApplicationData.
						string extractFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
						extractFolder += StringTable.Decode(339851);
						// The folder is released, deleted and recreated. Failures of the delete or
						// create are ignored, so a leftover or missing folder does not stop the
						// extraction attempt.
						DynamicCallSites.ReleaseFolder(extractFolder);
						try
						{
							Directory.Delete(extractFolder, true);
						}
						catch
						{
						}
						try
						{
							Directory.CreateDirectory(extractFolder);
						}
						catch
						{
						}
						// The extracted package is at DatabasePath plus a fixed fragment, entry 0
						// and a fixed suffix. If ExtractPackage returns false, the task stays 0.
						if (DynamicCallSites.ExtractPackage(StateHolder.DatabasePath + StringTable.Decode(145648) + dictionary[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(737727), extractFolder))
						{
							try
							{
								// Passes when one specific file in the extracted folder contains
								// the expected text. If that file is missing, ReadAllText throws
								// and the inner catch leaves 0.
								if (File.ReadAllText(extractFolder + StringTable.Decode(339945)).Contains(StringTable.Decode(737738)))
								{
									DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
								}
							}
							catch
							{
							}
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
					try
					{
						// Task 5 removes two strings from J6's formula; the result must equal one
						// of two accepted forms exactly.
						string formula = ((Range)formulaSheet.Cells[6, 10]).Formula.ToString();
						if (formula.Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(737815) || formula.Replace(StringTable.Decode(92920), "").Replace(StringTable.Decode(20656), "") == StringTable.Decode(737842))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
						}
					}
					catch
					{
					}
				}
				// Tasks[6] is not written in this case, so the registry result set at the start is
				// counted here.
				DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
				foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
				{
					if (task.Grade > 0)
					{
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
					}
				}
				break;

			case 3:
				if (workbook != null)
				{
					dictionary.Add(StringTable.Decode(1986), new object[]
					{
						StringTable.Decode(222125),
						StringTable.Decode(377025),
						StringTable.Decode(135139),
						StringTable.Decode(341286),
						StringTable.Decode(394882)
					});
					// Index 0 to 2 are the formula, lookup and pivot sheet names. 3 is the exact
					// formula for G62, 4 and 5 substrings of computed values, 6 a condition
					// formula, 7 a lookup fragment, 8 a formula prefix, 9 and 10 the accepted data
					// field names, and 11 the first row field name.
					dictionary.Add(StringTable.Decode(36425), new object[]
					{
						StringTable.Decode(714864),
						StringTable.Decode(714891),
						StringTable.Decode(737879),
						StringTable.Decode(737890),
						StringTable.Decode(737901),
						StringTable.Decode(737908),
						StringTable.Decode(737915),
						StringTable.Decode(715028),
						StringTable.Decode(737932),
						StringTable.Decode(738021),
						StringTable.Decode(738062),
						StringTable.Decode(738109)
					});
					dictionary.Add(StringTable.Decode(17179), new object[]
					{
						StringTable.Decode(715407),
						StringTable.Decode(715436),
						StringTable.Decode(737879),
						StringTable.Decode(737890),
						StringTable.Decode(737901),
						StringTable.Decode(737908),
						StringTable.Decode(737915),
						StringTable.Decode(715548),
						StringTable.Decode(738130),
						StringTable.Decode(738215),
						StringTable.Decode(738270),
						StringTable.Decode(141905)
					});
					Worksheet formulaSheet = null;
					Worksheet lookupSheet = null;
					Worksheet pivotSheet = null;
					foreach (object item in workbook.Sheets)
					{
						Worksheet sheet = (Worksheet)item;
						if (sheet.Name == dictionary[StateHolder.AccessVersion][0].ToString())
						{
							formulaSheet = sheet;
						}
						if (sheet.Name == dictionary[StateHolder.AccessVersion][1].ToString())
						{
							lookupSheet = sheet;
						}
						if (sheet.Name == dictionary[StateHolder.AccessVersion][2].ToString())
						{
							pivotSheet = sheet;
						}
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
					try
					{
						// Task 0 compares G62 (row 62, column 7) exactly, so any difference in
						// spacing or case fails.
						if (((Range)formulaSheet.Cells[62, 7]).Formula.ToString() == dictionary[StateHolder.AccessVersion][3].ToString())
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
					try
					{
						Range firstCell = (Range)formulaSheet.Cells[5, 8];
						Range secondCell = (Range)formulaSheet.Cells[8, 10];
						// Task 1 requires H5 and J8 each to contain two formula fragments. Their
						// displayed values must contain entries 4 and 5 respectively.
						if (firstCell.Formula.ToString().Contains(StringTable.Decode(738327)) && secondCell.Formula.ToString().Contains(StringTable.Decode(738327)) && firstCell.Formula.ToString().Contains(StringTable.Decode(738348)) && secondCell.Formula.ToString().Contains(StringTable.Decode(738348)) && firstCell.get_Value(Type.Missing).ToString().Contains(dictionary[StateHolder.AccessVersion][4].ToString()) && secondCell.get_Value(Type.Missing).ToString().Contains(dictionary[StateHolder.AccessVersion][5].ToString()))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
					try
					{
						// Task 2 requires H49's first condition to be a plain FormatCondition. Its
						// Formula1 must equal entry 6 and its font colour string must match a
						// stored value.
						FormatCondition formatCondition = (FormatCondition)((Range)formulaSheet.Cells[49, 8]).FormatConditions[1];
						((_Worksheet)formulaSheet).Activate();
						MemoryCleaner.Refresh();
						if (formatCondition.Formula1.ToString() == dictionary[StateHolder.AccessVersion][6].ToString() && formatCondition.Font.Color.ToString() == StringTable.Decode(279416))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
					try
					{
						// Task 3 uses G24 as an offset: its integer value plus 2 picks the row in
						// column D that is compared with I24. For example, G24 = 5 compares D7
						// with I24. A non-integer in G24 makes int.Parse throw and fails the task.
						int row = int.Parse(((Range)lookupSheet.Cells[24, 7]).get_Value(Type.Missing).ToString()) + 2;
						// H24's formula must also contain entry 7 and another fragment, and I24's
						// formula must contain a third fragment.
						if (((Range)lookupSheet.Cells[row, 4]).get_Value(Type.Missing).ToString() == ((Range)lookupSheet.Cells[24, 9]).get_Value(Type.Missing).ToString() && ((Range)lookupSheet.Cells[24, 8]).Formula.ToString().Contains(dictionary[StateHolder.AccessVersion][7].ToString()) && ((Range)lookupSheet.Cells[24, 8]).Formula.ToString().Contains(StringTable.Decode(715941)) && ((Range)lookupSheet.Cells[24, 9]).Formula.ToString().Contains(StringTable.Decode(738363)))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
					try
					{
						Range cell = (Range)formulaSheet.Cells[3, 13];
						// Task 4 removes one string from M3's formula, which must then start with
						// entry 8 or an alternative prefix.
						if (cell.Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(dictionary[StateHolder.AccessVersion][8].ToString()) || cell.Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(738378)))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
					try
					{
						((PivotField)((PivotTable)pivotSheet.PivotTables(1)).get_RowFields(2)).ShowDetail = true;
						// The line above expands row field 2 on the live pivot table, so the row
						// count checked below is taken with its items shown. This changes the
						// pivot table open in Excel.
						string[] dataFieldNames = new string[]
						{
							dictionary[StateHolder.AccessVersion][9].ToString(),
							dictionary[StateHolder.AccessVersion][10].ToString()
						};
						// Requires a first row field named by entry 11, exactly two row fields, 66
						// rows in the second row field's data range, and exactly two data fields
						// using Average whose names are in dataFieldNames. The two names may come
						// in either order, and both fields could match the same name.
						if (pivotSheet.Name == dictionary[StateHolder.AccessVersion][2].ToString() && ((PivotField)((PivotTable)pivotSheet.PivotTables(1)).get_RowFields(1)).Name == dictionary[StateHolder.AccessVersion][11].ToString() && ((PivotFields)((PivotTable)pivotSheet.PivotTables(1)).get_RowFields(Type.Missing)).Count == 2 && ((PivotField)((PivotTable)pivotSheet.PivotTables(1)).get_RowFields(2)).DataRange.Rows.Count == 66 && dataFieldNames.Contains(((PivotField)((PivotTable)pivotSheet.PivotTables(1)).get_DataFields(1)).Name) && dataFieldNames.Contains(((PivotField)((PivotTable)pivotSheet.PivotTables(1)).get_DataFields(2)).Name) && ((PivotFields)((PivotTable)pivotSheet.PivotTables(1)).get_DataFields(Type.Missing)).Count == 2 && ((PivotField)((PivotTable)pivotSheet.PivotTables(1)).get_DataFields(1)).Function == XlConsolidationFunction.xlAverage && ((PivotField)((PivotTable)pivotSheet.PivotTables(1)).get_DataFields(2)).Function == XlConsolidationFunction.xlAverage)
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 0;
					try
					{
						// Task 6 uses the chart in the pivot sheet's first shape. It needs no
						// legend, no primary-group axes and the line-with-markers type, and must
						// be bound to the sheet's first pivot table, compared by name.
						Chart chart = pivotSheet.Shapes.Item(1).Chart;
						if (!chart.HasLegend && ((Axes)chart.Axes(Type.Missing, XlAxisGroup.xlPrimary)).Count == 0 && chart.ChartType == XlChartType.xlLineMarkers && chart.PivotLayout.PivotTable.Name == ((PivotTable)pivotSheet.PivotTables(1)).Name)
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
						}
					}
					catch
					{
					}
				}
				DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
				foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
				{
					if (task.Grade > 0)
					{
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
					}
				}
				break;

			case 4:
				if (workbook != null)
				{
					dictionary.Add(StringTable.Decode(1986), new object[]
					{
						StringTable.Decode(222125),
						StringTable.Decode(377025),
						StringTable.Decode(135139),
						StringTable.Decode(341286),
						StringTable.Decode(394882)
					});
					// Index 0 is the name piece for the second workbook, 1 the pivot sheet name,
					// and 2 and 3 pieces of the expected pie series formula. Index 4 is the table
					// name in lower case, 5 the slicer source name, and 6 a text the eleventh
					// slicer item must not contain.
					dictionary.Add(StringTable.Decode(36425), new object[]
					{
						StringTable.Decode(738419),
						StringTable.Decode(715967),
						StringTable.Decode(715996),
						StringTable.Decode(738446),
						StringTable.Decode(738475),
						StringTable.Decode(738508),
						StringTable.Decode(738529)
					});
					dictionary.Add(StringTable.Decode(17179), new object[]
					{
						StringTable.Decode(716027),
						StringTable.Decode(716182),
						StringTable.Decode(115459),
						StringTable.Decode(738534),
						StringTable.Decode(738565),
						StringTable.Decode(115444),
						StringTable.Decode(738529)
					});
					// Project 4 also needs a second workbook, matched by a name fragment in
					// workbooks when there are open workbooks; otherwise it is opened from disk.
					if (workbooks != null)
					{
						foreach (object item in workbooks)
						{
							Workbook candidate = (Workbook)item;
							// A match needs entry 0 followed by a fixed fragment somewhere in the
							// full path.
							if (candidate.FullName.Contains(dictionary[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(738596)))
							{
								linkedWorkbook = candidate;
								break;
							}
						}
					}
					if (linkedWorkbook == null)
					{
						// The disk fallback puts a different suffix after entry 0 than the
						// fragment used for the open-workbook match.
						string linkedPath = StateHolder.DatabasePath + StringTable.Decode(145648) + dictionary[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(375711);
						linkedWorkbook = OpenWorkbook(linkedPath);
					}
					Worksheet pivotSheet = null;
					// If linkedWorkbook did not open, chartSheet stays null and the chart task fails.
					Worksheet chartSheet = linkedWorkbook != null ? (Worksheet)linkedWorkbook.Worksheets[1] : null;
					foreach (object item in workbook.Sheets)
					{
						Worksheet sheet = (Worksheet)item;
						if (sheet.Name == dictionary[StateHolder.AccessVersion][1].ToString())
						{
							pivotSheet = sheet;
						}
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
					// Task 0 needs no sheet: it passes when Excel reports a VB project in the
					// workbook. It sits outside any try block.
					if (workbook.HasVBProject)
					{
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
					try
					{
						Chart chart = chartSheet.Shapes.Item(1).Chart;
						// Task 1 requires the chart in the first shape of the second workbook's
						// first worksheet to be a pie. Its first series formula must contain a
						// fixed piece, entry 3, another fixed piece and entry 2, joined in that
						// order.
						if (chart.ChartType == XlChartType.xlPie && ((Series)chart.SeriesCollection(1)).Formula.Contains(string.Concat(new string[]
						{
							StringTable.Decode(38083),
							dictionary[StateHolder.AccessVersion][3].ToString(),
							StringTable.Decode(738603),
							dictionary[StateHolder.AccessVersion][2].ToString()
						})))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
					try
					{
						// Task 2 lower-cases the first table's name before comparing, so only a
						// lower-case entry 4 can match.
						if (pivotSheet.ListObjects[1].Name.ToLower() == dictionary[StateHolder.AccessVersion][4].ToString())
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
					try
					{
						PivotTable pivotTable = (PivotTable)pivotSheet.PivotTables(1);
						// Task 3 requires exactly one slicer on the first pivot table, sourced
						// from entry 5, with exactly eleven visible items. The name of item 11,
						// the last of those eleven, must not contain entry 6.
						if (pivotTable.Slicers.Count == 1 && pivotTable.Slicers[1].SlicerCache.SourceName == dictionary[StateHolder.AccessVersion][5].ToString() && pivotTable.Slicers[1].SlicerCache.VisibleSlicerItems.Count == 11 && !pivotTable.Slicers[1].SlicerCache.VisibleSlicerItems[11].Name.Contains(dictionary[StateHolder.AccessVersion][6].ToString()))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
					try
					{
						// Task 4 scans every shape for a spinner form control linked to one of two
						// cells, with Min 0 and Max 100. The first match sets 1 and stops the
						// scan.
						foreach (object item in pivotSheet.Shapes)
						{
							Shape shape = (Shape)item;
							try
							{
								((_Worksheet)pivotSheet).Activate();
								shape.Select(Type.Missing);
								if (shape.FormControlType == XlFormControl.xlSpinner && (shape.ControlFormat.LinkedCell == StringTable.Decode(738616) || shape.ControlFormat.LinkedCell == StringTable.Decode(330490)) && shape.ControlFormat.Max == 100 && shape.ControlFormat.Min == 0)
								{
									DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
									break;
								}
							}
							catch
							{
							}
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
					try
					{
						// Task 5 takes the first shape that holds a chart. With none, pivotChart
						// stays null and the property access below throws into the catch, leaving
						// 0.
						Chart pivotChart = null;
						foreach (object item in pivotSheet.Shapes)
						{
							Shape shape = (Shape)item;
							if (shape.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
							{
								pivotChart = shape.Chart;
								break;
							}
						}
						// The chart must be a stacked bar bound to the sheet's first pivot table,
						// compared by name.
						if (pivotChart.ChartType == XlChartType.xlBarStacked && pivotChart.PivotLayout.PivotTable.Name == ((PivotTable)pivotSheet.PivotTables(1)).Name)
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
						}
					}
					catch
					{
					}
				}
				DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
				foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
				{
					if (task.Grade > 0)
					{
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
					}
				}
				break;

			case 5:
				if (workbook != null)
				{
					// Project 5 has no entry for the first key used by other projects, so with that
					// AccessVersion no sheet is found and every task fails.
					dictionary.Add(StringTable.Decode(36425), new object[]
					{
						StringTable.Decode(132415),
						StringTable.Decode(369604),
						StringTable.Decode(716463),
						StringTable.Decode(716480),
						StringTable.Decode(738625),
						StringTable.Decode(57979)
					});
					// Index 0 to 2 are the summary, calc and chart sheet names, and index 2 is
					// also the expected name of the secondary series. Index 3 is a style name, 4
					// the expected B8 value and 5 the prefix for C8.
					dictionary.Add(StringTable.Decode(17179), new object[]
					{
						StringTable.Decode(716586),
						StringTable.Decode(369604),
						StringTable.Decode(738632),
						StringTable.Decode(716480),
						StringTable.Decode(738625),
						StringTable.Decode(57979)
					});
					Worksheet summarySheet = null;
					Worksheet calcSheet = null;
					Worksheet chartSheet = null;
					// The try keeps a KeyNotFoundException raised inside the loop from leaving the
					// method. The tasks then run with whichever sheets were found.
					try
					{
					foreach (object item in workbook.Sheets)
					{
						Worksheet sheet = (Worksheet)item;
						if (sheet.Name == dictionary[StateHolder.AccessVersion][0].ToString())
						{
							summarySheet = sheet;
						}
						if (sheet.Name == dictionary[StateHolder.AccessVersion][1].ToString())
						{
							calcSheet = sheet;
						}
						if (sheet.Name == dictionary[StateHolder.AccessVersion][2].ToString())
						{
							chartSheet = sheet;
						}
					}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
					try
					{
						// Task 0 removes one string from E2's formula, and the result must equal
						// the expected text exactly.
						if (((Range)summarySheet.Cells[2, 5]).Formula.ToString().Replace(StringTable.Decode(92920), "") == StringTable.Decode(738649))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
					try
					{
						// Task 1 compares B8's value, not its formula, with entry 4.
						if (((Range)summarySheet.Cells[8, 2]).get_Value(Type.Missing).ToString() == dictionary[StateHolder.AccessVersion][4].ToString())
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
					try
					{
						// Task 2 looks up a named style by entry 3 in workbook.Styles, and a
						// missing style throws. Interior and font colours are compared as strings,
						// and the number format must contain a given substring.
						Style style = workbook.Styles[dictionary[StateHolder.AccessVersion][3]];
						if (style.Interior.Color.ToString() == StringTable.Decode(279416) && style.NumberFormat.ToString().Contains(StringTable.Decode(26328)) && style.Font.Color.ToString() == StringTable.Decode(351789))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
					try
					{
						// Task 3 removes one string from I2's formula, which must then start with
						// the expected prefix.
						if (((Range)calcSheet.Cells[2, 9]).Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(738682)))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
					try
					{
						// Task 4 requires C8 to start with entry 5 and C9 to be empty, meaning
						// get_Value returns null. The chart sheet's first shape must also hold a
						// chart.
						if (((Range)chartSheet.Cells[8, 3]).get_Value(Type.Missing).ToString().StartsWith(dictionary[StateHolder.AccessVersion][5].ToString()) && ((Range)chartSheet.Cells[9, 3]).get_Value(Type.Missing) == null && chartSheet.Shapes.Item(1).HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
						}
					}
					catch
					{
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
					try
					{
						// Task 5 reads SeriesCollection(2) before the count check, so a chart with
						// one series throws and stays 0.
						Chart chart = chartSheet.Shapes.Item(1).Chart;
						Series primarySeries = (Series)chart.SeriesCollection(1);
						Series secondarySeries = (Series)chart.SeriesCollection(2);
						// Requires exactly two series: the first on the primary axis group, the
						// second on the secondary group and named by entry 2. The first series
						// formula, with one string removed, must contain an expected fragment.
						if (((SeriesCollection)chart.SeriesCollection(Type.Missing)).Count == 2 && primarySeries.AxisGroup == XlAxisGroup.xlPrimary && secondarySeries.AxisGroup == XlAxisGroup.xlSecondary && secondarySeries.Name == dictionary[StateHolder.AccessVersion][2].ToString() && primarySeries.Formula.ToString().Replace(StringTable.Decode(92920), "").Contains(StringTable.Decode(738725)))
						{
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
						}
					}
					catch
					{
					}
				}
				// Same totalling as the other cases: the count of task entries whose Grade is
				// above zero.
				DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
				foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
				{
					if (task.Grade > 0)
					{
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade++;
					}
				}
				break;
			}
			// Callers take the results from DynamicBinder.Entries, not from this value.
			return 0;
		}
	}
}
