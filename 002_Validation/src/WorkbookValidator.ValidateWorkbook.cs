/*
 * Grades a task by reopening a workbook in Excel and checking cells on one worksheet, adding one
 * point per passed step and gathering failure text in message. It first resets a folder under the
 * user's application data, saves the active workbook when its path sorts at or after a base path,
 * and closes it. It then reopens a file through OpenWorkbook, where the file name and sheet name
 * depend on StateHolder.AccessVersion. Steps 2245 to 2247 each either call
 * MaintenanceRunner.MarkPassed and add a point, or append FailMessage text; step 2248 records
 * whether the sheet exists. In batch runs, or for one Kind2 value, the result is either reported
 * or printed before returning.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.Excel;
namespace Validation
{
	internal partial class WorkbookValidator
	{
		public static int ValidateWorkbook(int taskId)
		{
			int score = 0;
			string tempFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			tempFolder += StringTable.Decode(339851);
			// PrepareFolder runs before the delete-and-recreate. Both of those steps swallow
			// errors, so a locked or missing folder does not stop grading.
			MaintenanceRunner.PrepareFolder(tempFolder);
			try
			{
				Directory.Delete(tempFolder, true);
			}
			catch
			{
			}
			try
			{
				Directory.CreateDirectory(tempFolder);
			}
			catch
			{
			}
			int column = 0;
			int row = 0;
			string message = "";
			Microsoft.Office.Interop.Excel._Worksheet worksheet = null;
			try
			{
				// string.Compare tests sort order, not equality, so any path ordering at or after
				// the base path triggers the save.
				if (string.Compare(ExcelHost.ActiveWorkbook.Path, StateHolder.BasePath2 + StringTable.Decode(269696)) >= 0)
				{
					ExcelHost.ActiveWorkbook.Save();
				}
			}
			catch
			{
			}
			try
			{
				// Closing with false discards unsaved changes, so the save above is the only
				// chance to keep them.
				ExcelHost.ActiveWorkbook.Close(false, Type.Missing, Type.Missing);
			}
			catch
			{
			}
			// Cleared so that OpenWorkbook fills the shared reference through ref.
			ExcelHost.ActiveWorkbook = null;
			if (StateHolder.AccessVersion == StringTable.Decode(1986))
			{
				message = StringTable.Decode(36412);
			}
			else
			{
				message = StringTable.Decode(36430);
			}
			// The extra suffix is added to the file name only when at least one of the four
			// extended-check flags is set.
			if (OpenWorkbook(ref ExcelHost.ActiveWorkbook, StateHolder.BasePath2 + StringTable.Decode(80699) + message + StringTable.Decode(80739) + MaintenanceRunner.Choose(ExtendedCheckOne || WorkbookValidator.ExtendedCheckTwo || (WorkbookValidator.ExtendedCheckThree || WorkbookValidator.ExtendedCheckFour), StringTable.Decode(2656), "")))
			{
				bool prepared = PrepareWorkbook(ref ExcelHost.ActiveWorkbook);
				score = 0;
				ProcessTextReader.Content = StringTable.Decode(16172);
				ProcessTextReader.lastDetail = StringTable.Decode(16172);
				if (StateHolder.AccessVersion == StringTable.Decode(1986))
				{
					message = StringTable.Decode(404727);
				}
				else
				{
					message = StringTable.Decode(278474);
				}
				if (HasSheet(ExcelHost.Application2.Workbooks[1], message))
				{
					MaintenanceRunner.MarkPassed(2248, true, true);
					worksheet = (Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.Workbooks[1].Worksheets[message];
					message = "";
					// These counts come from UsedRange, and Cells below is indexed relative to
					// UsedRange's top-left cell, which need not be A1.
					int columnCount = worksheet.UsedRange.Columns.Count;
					int rowCount = worksheet.UsedRange.Rows.Count;
					int markedCount = 0;
					try
					{
						// Scans the first used row for a column with either header; the break
						// after the inner loop ends the scan at the first match.
						for (column = 1; column <= columnCount; column++)
						{
							try
							{
								if (((Range)worksheet.UsedRange.Cells[1, column]).Formula.ToString() == StringTable.Decode(327348) || ((Range)worksheet.UsedRange.Cells[1, column]).Formula.ToString() == StringTable.Decode(405948))
								{
									// Empty cells are skipped. Counting stops at the first other
									// non-empty value once a marker has been counted. For example,
									// marker, marker, blank, "x" gives 2 and stops.
									for (row = 2; row <= rowCount; row++)
									{
										try
										{
											if (((Range)worksheet.UsedRange.Cells[row, column]).Formula.ToString() == StringTable.Decode(406440))
											{
												markedCount++;
											}
											else if (((Range)worksheet.UsedRange.Cells[row, column]).Formula.ToString() != "" && markedCount != 0)
											{
												break;
											}
										}
										catch
										{
										}
									}
									// The step passes only when exactly nine markers are counted;
									// any other total fails it.
									if (markedCount == 9)
									{
										MaintenanceRunner.MarkPassed(2245, true, false);
										score++;
									}
									else
									{
										message += MaintenanceRunner.FailMessage(2245, false, false, -1);
									}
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
					// Fallback used when no marker was counted, including when no header matched:
					// three fixed cells must each hold the marker.
					if (markedCount == 0)
					{
						try
						{
							if (worksheet.get_Range(StringTable.Decode(324217), Type.Missing).get_Value(Type.Missing).ToString() == StringTable.Decode(406440) && worksheet.get_Range(StringTable.Decode(406449), Type.Missing).get_Value(Type.Missing).ToString() == StringTable.Decode(406440) && worksheet.get_Range(StringTable.Decode(406454), Type.Missing).get_Value(Type.Missing).ToString() == StringTable.Decode(406440))
							{
								MaintenanceRunner.MarkPassed(2245, true, false);
								score++;
							}
							else
							{
								message += MaintenanceRunner.FailMessage(2245, false, false, -1);
							}
						}
						catch
						{
							// Reached when the first cell check throws, typically because a cell
							// is empty and get_Value returns null before ToString. A mismatch here
							// fails the step as an empty cell does.
							try
							{
								if (worksheet.get_Range(StringTable.Decode(406459), Type.Missing).get_Value(Type.Missing).ToString() != "" && worksheet.get_Range(StringTable.Decode(324227), Type.Missing).get_Value(Type.Missing).ToString() == StringTable.Decode(406440) && worksheet.get_Range(StringTable.Decode(406430), Type.Missing).get_Value(Type.Missing).ToString() == StringTable.Decode(406440) && worksheet.get_Range(StringTable.Decode(379123), Type.Missing).get_Value(Type.Missing).ToString() == StringTable.Decode(406440))
								{
									MaintenanceRunner.MarkPassed(2245, true, false);
									score++;
								}
								else
								{
									message += MaintenanceRunner.FailMessage(2245, false, false, -1);
								}
							}
							catch
							{
								message += MaintenanceRunner.FailMessage(2245, false, false, -1);
							}
						}
					}
					try
					{
						// Passes when the cell equals either of two values, or contains both
						// substrings. In performance mode a match is still recorded as a failure.
						if (worksheet.get_Range(StringTable.Decode(406459), Type.Missing).get_Value(Type.Missing).ToString() == StringTable.Decode(406466) || (worksheet.get_Range(StringTable.Decode(406459), Type.Missing).get_Value(Type.Missing).ToString() == StringTable.Decode(406493) || (worksheet.get_Range(StringTable.Decode(406459), Type.Missing).get_Value(Type.Missing).ToString().Contains(StringTable.Decode(135420)) && worksheet.get_Range(StringTable.Decode(406459), Type.Missing).get_Value(Type.Missing).ToString().Contains(StringTable.Decode(406440)))))
						{
							if (!ExcelHost.RunOptions.PerformanceMode)
							{
								MaintenanceRunner.MarkPassed(2246, true, false);
								score++;
							}
							else
							{
								message += MaintenanceRunner.FailMessage(2246, false, false, -1);
							}
						}
						else
						{
							message += MaintenanceRunner.FailMessage(2246, false, false, -1);
						}
					}
					catch
					{
						message += MaintenanceRunner.FailMessage(2246, false, false, -1);
					}
					try
					{
						if (worksheet.get_Range(StringTable.Decode(406520), Type.Missing).get_Value(Type.Missing).ToString() == StringTable.Decode(406527))
						{
							MaintenanceRunner.MarkPassed(2247, true, false);
							score++;
						}
						else
						{
							message += MaintenanceRunner.FailMessage(2247, false, false, -1);
						}
					}
					catch
					{
						message += MaintenanceRunner.FailMessage(2247, false, false, -1);
					}
				}
				else
				{
					message += MaintenanceRunner.FailMessage(2248, false, false, -1);
				}
			}
			else
			{
				// When the file cannot be opened, message becomes the finalized error text instead
				// of step failures.
				message = MaintenanceRunner.FinalizeErrors(message, ref MaintenanceRunner.SharedFlags);
			}
			// In performance mode a score above 1 is reset to 0, so at most one point survives.
			if (ExcelHost.RunOptions.PerformanceMode && score > 1)
			{
				score = 0;
			}
			// Outside batch runs and this Kind2 value, the computed score is returned unchanged.
			if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
			{
				if (message == "" && !ExcelHost.RunOptions.PerformanceMode)
				{
					MaintenanceRunner.CloseOfficeSessions();
					// On a clean run the computed score is replaced by the stored entry's score.
					// Report returning false makes the result 0.
					score = DynamicBinder.Entries[StateHolder.ResultIndex].Score;
					if (ResultReporter.Report(taskId, score, score.ToString() + message))
					{
						return score;
					}
					return 0;
				}
				else
				{
					// Any failure text, or performance mode, leads to a printed report of the
					// finalized message and score instead of Report.
					message = MaintenanceRunner.FinalizeErrors(message, ref MaintenanceRunner.SharedFlags);
					object application = ExcelHost.Application2;
					object workbook = ExcelHost.ActiveWorkbook;
					MaintenanceRunner.PrintDocument(ref application, ref workbook, message, score, true, true);
					MaintenanceRunner.CloseOfficeSessions();
					return score;
				}
			}
			return score;
		}
	}
}
