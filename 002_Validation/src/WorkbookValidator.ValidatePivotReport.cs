/*
 * Grades a pivot table exercise in an Excel workbook. It picks a file name and sheet name from the
 * access version, saves and closes whatever workbook is open, reopens the chosen file, and then
 * runs nested checks on the sheet count, the sheet order, the number of pivot tables, and the
 * pivot's column, row and data fields and some cell values. Each check either marks an item as
 * passed through MaintenanceRunner.MarkPassed or appends that item's failure text to an error
 * string, and several passes add one to a running score. When the kind or batch condition holds, a
 * run with no errors reports the entry's maximum score through ResultReporter, and a run with
 * errors prints an error summary instead. In both cases Office sessions are then closed. State
 * flows through the static ExcelHost, StateHolder and ProcessTextReader members.
 */
using System;

namespace Validation
{
	internal partial class WorkbookValidator
	{
		public static int ValidatePivotReport(int questionId)
		{
			int score = 0;
			string errors = "";
			bool gradingFailed = false;
			Microsoft.Office.Interop.Excel.Worksheet worksheet;
			string fileName = "";
			string sheetName = "";
			// If AccessVersion matches neither decoded value, fileName and sheetName stay empty
			// strings, and the open path and sheet lookup below are built from those empty
			// strings.
			bool isFirstMode = StateHolder.AccessVersion == StringTable.Decode(1986);
			if (isFirstMode)
			{
				fileName = StringTable.Decode(36412);
				sheetName = StringTable.Decode(230406);
			}
			else
			{
				bool isSecondMode = StateHolder.AccessVersion == StringTable.Decode(36425);
				if (isSecondMode)
				{
					fileName = StringTable.Decode(36430);
					sheetName = StringTable.Decode(230423);
				}
			}
			try
			{
				// This is an ordering comparison, not a prefix test. Any path that sorts at or
				// after BasePath2 plus the suffix counts as inside, and only then is the open
				// workbook saved before it is closed.
				bool isInWorkFolder = string.Compare(ExcelHost.ActiveWorkbook.Path, StateHolder.BasePath2 + StringTable.Decode(269696)) >= 0;
				if (isInWorkFolder)
				{
					ExcelHost.ActiveWorkbook.Save();
				}
			}
			catch
			{
			}
			// Close(false) discards unsaved changes, so saving must come first. Failures in save
			// or close are swallowed, so having no open workbook does not stop grading.
			try
			{
				ExcelHost.ActiveWorkbook.Close(false, Type.Missing, Type.Missing);
			}
			catch
			{
			}
			// The reference is cleared so that OpenWorkbook fills it through ref with the newly
			// opened file.
			ExcelHost.ActiveWorkbook = null;
			// The path is BasePath2, a folder segment, fileName, a further segment, and a last
			// part that depends on whether any of the four ExtendedCheck flags is set. The same
			// flags later choose the accepted cell addresses.
			bool opened = OpenWorkbook(ref ExcelHost.ActiveWorkbook, string.Concat(new string[]
			{
				StateHolder.BasePath2,
				StringTable.Decode(80699),
				fileName,
				StringTable.Decode(80739),
				MaintenanceRunner.Choose(ExtendedCheckOne || ExtendedCheckTwo || (ExtendedCheckThree || ExtendedCheckFour), StringTable.Decode(2656), "")
			}));
			// If the open fails, no check runs and errors is still empty when it goes to
			// FinalizeErrors below.
			bool canCheck = opened;
			if (canCheck)
			{
				PrepareWorkbook(ref ExcelHost.ActiveWorkbook);
				score = 0;
				// Content and lastDetail are reset to the same decoded value before any check
				// runs.
				ProcessTextReader.Content = StringTable.Decode(16172);
				errors = "";
				ProcessTextReader.lastDetail = StringTable.Decode(16172);
				// An exception not caught by the inner value checks sets gradingFailed. That flag
				// blocks the full-score path later even when errors is empty.
				try
				{
					// Exactly two worksheets are required. With any other count, item 2205 is
					// marked passed and 2208 fails, and no later check runs.
					bool hasTwoSheets = ExcelHost.Application2.ActiveWorkbook.Worksheets.Count == 2;
					if (hasTwoSheets)
					{
						MaintenanceRunner.MarkPassed(2208, true, false);
						bool sheetFound = HasSheet(ExcelHost.Application2.ActiveWorkbook, sheetName);
						if (sheetFound)
						{
							MaintenanceRunner.MarkPassed(2207, true, false);
							// The named sheet is only located here. The pivot is looked for on the
							// other sheet of the pair: if the named sheet is at index 1, sheet 2
							// is checked, and otherwise sheet 1 is.
							worksheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[sheetName];
							bool isFirstSheet = ((Microsoft.Office.Interop.Excel._Worksheet)worksheet).Index == 1;
							if (isFirstSheet)
							{
								worksheet = null;
								worksheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2];
							}
							else
							{
								worksheet = null;
								worksheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
							}
							((Microsoft.Office.Interop.Excel._Worksheet)worksheet).Activate();
							// The sheet was just activated, so ActiveSheet is the same worksheet
							// that the pivot checks below read.
							bool hasOnePivot = ((Microsoft.Office.Interop.Excel.PivotTables)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.ActiveWorkbook.ActiveSheet).PivotTables(Type.Missing)).Count == 1;
							if (hasOnePivot)
							{
								// Items 2205 and 2206 both pass only with exactly one pivot. The
								// else branch splits them: more than one pivot passes 2206 and
								// fails 2205, and zero pivots passes 2205 and fails 2206.
								MaintenanceRunner.MarkPassed(2205, true, true);
								MaintenanceRunner.MarkPassed(2206, true, true);
								score++;
								// Every field check below reads pivot table 1 of this worksheet.
								bool hasOneColumnField = ((Microsoft.Office.Interop.Excel.PivotFields)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).PivotTables(1)).get_ColumnFields(Type.Missing)).Count == 1;
								if (hasOneColumnField)
								{
									MaintenanceRunner.MarkPassed(2199, true, true);
									// The single column field is accepted if its name equals
									// either of two decoded names.
									bool columnFieldOk = ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).PivotTables(1)).get_ColumnFields(1)).Name.ToString() == StringTable.Decode(405948) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).PivotTables(1)).get_ColumnFields(1)).Name.ToString() == StringTable.Decode(327348);
									if (columnFieldOk)
									{
										MaintenanceRunner.MarkPassed(2198, true, true);
										score++;
										// Three branches choose which cell addresses may hold the
										// expected values. Each alternative needs its three cells
										// to hold the same three decoded texts in the same order.
										bool isActionMode = StateHolder.ActionCode == Difficulty.ActionCodes.Primary || StateHolder.ActionCode == Difficulty.ActionCodes.Secondary;
										if (isActionMode)
										{
											try
											{
												// && binds tighter than ||, so this reads (first set
												// all match) || (second set all match). An empty
												// cell gives a null value, and ToString on it
												// throws; the catch then records item 2197 as
												// failed, even if the other set would have matched.
												bool valuesOk = ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(324227), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405965) && (((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(257926), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405982) && ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(405997), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(406002)) || ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(406013), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405965) && ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(406018), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405982) && ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(406023), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(406002);
												if (valuesOk)
												{
													MaintenanceRunner.MarkPassed(2197, true, false);
													score++;
												}
												else
												{
													errors += MaintenanceRunner.FailMessage(2197, false, false, -1);
												}
											}
											catch
											{
												errors += MaintenanceRunner.FailMessage(2197, false, false, -1);
											}
										}
										else
										{
											// These are the same four flags that chose the
											// file-name suffix when the workbook was opened.
											bool extendedCheck = ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour;
											if (extendedCheck)
											{
												try
												{
													// There are three accepted address sets here, tried
													// left to right, and short-circuiting stops at the
													// first set that matches.
													bool extendedValuesOk = ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(404262), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405965) && (((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(406028), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405982) && ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(406033), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(406002)) || (((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(406013), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405965) && (((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(406018), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405982) && ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(406023), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(406002)) || ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(324227), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405965) && ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(257926), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405982) && ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(405997), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(406002));
													if (extendedValuesOk)
													{
														MaintenanceRunner.MarkPassed(2197, true, false);
														score++;
													}
													else
													{
														errors += MaintenanceRunner.FailMessage(2197, false, false, -1);
													}
												}
												catch
												{
													errors += MaintenanceRunner.FailMessage(2197, false, false, -1);
												}
											}
											else
											{
												try
												{
													// These are the same two sets as in the action-code
													// branch, but tried in the reverse order. Because
													// evaluation stops at a throw, an empty cell in the
													// set tried first fails 2197 before the other set is
													// read.
													bool defaultValuesOk = ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(406013), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405965) && (((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(406018), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405982) && ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(406023), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(406002)) || ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(324227), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405965) && ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(257926), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(405982) && ((object)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).get_Range(StringTable.Decode(405997), Type.Missing).get_Value(Type.Missing)).ToString() == StringTable.Decode(406002);
													if (defaultValuesOk)
													{
														MaintenanceRunner.MarkPassed(2197, true, false);
														score++;
													}
													else
													{
														errors += MaintenanceRunner.FailMessage(2197, false, false, -1);
													}
												}
												catch
												{
													errors += MaintenanceRunner.FailMessage(2197, false, false, -1);
												}
											}
										}
									}
									else
									{
										// Item 2198 fails when the column field has the wrong
										// name. The row and data checks still run.
										errors += MaintenanceRunner.FailMessage(2198, false, false, -1);
									}
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(2199, false, false, -1);
								}
								// Row field checks run whenever there is exactly one pivot,
								// whatever the column result. With no row fields, this block adds
								// neither a score nor an error.
								bool hasRowFields = ((Microsoft.Office.Interop.Excel.PivotFields)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).PivotTables(1)).get_RowFields(Type.Missing)).Count > 0;
								if (hasRowFields)
								{
									bool hasTwoRowFields = ((Microsoft.Office.Interop.Excel.PivotFields)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).PivotTables(1)).get_RowFields(Type.Missing)).Count == 2;
									// Item 2202 needs exactly two row fields. The first row field
									// is still checked and scored with one, three or more.
									if (hasTwoRowFields)
									{
										MaintenanceRunner.MarkPassed(2202, true, false);
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(2202, false, false, -1);
									}
									bool firstRowFieldOk = ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).PivotTables(1)).get_RowFields(1)).Name.ToString() == StringTable.Decode(220695) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).PivotTables(1)).get_RowFields(1)).Name.ToString() == StringTable.Decode(365536);
									if (firstRowFieldOk)
									{
										MaintenanceRunner.MarkPassed(2200, true, false);
										score++;
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(2200, false, false, -1);
									}
									// The second row field is checked only when there are exactly
									// two. With three row fields, 2202 fails and the second name
									// is never tested.
									bool secondRowFieldPresent = ((Microsoft.Office.Interop.Excel.PivotFields)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).PivotTables(1)).get_RowFields(Type.Missing)).Count == 2;
									if (secondRowFieldPresent)
									{
										bool secondRowFieldOk = ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).PivotTables(1)).get_RowFields(2)).Name.ToString() == StringTable.Decode(406038) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).PivotTables(1)).get_RowFields(2)).Name.ToString() == StringTable.Decode(406045);
										if (secondRowFieldOk)
										{
											MaintenanceRunner.MarkPassed(2201, true, false);
											score++;
										}
										else
										{
											errors += MaintenanceRunner.FailMessage(2201, false, false, -1);
										}
									}
								}
								// Item 2204 requires exactly one data field. Only then is its name
								// compared with the two decoded names for item 2203.
								bool hasOneDataField = ((Microsoft.Office.Interop.Excel.PivotFields)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).PivotTables(1)).get_DataFields(Type.Missing)).Count == 1;
								if (hasOneDataField)
								{
									MaintenanceRunner.MarkPassed(2204, true, false);
									bool dataFieldOk = ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).PivotTables(1)).get_DataFields(1)).Name.ToString() == StringTable.Decode(365159) || ((Microsoft.Office.Interop.Excel.PivotField)((Microsoft.Office.Interop.Excel.PivotTable)((Microsoft.Office.Interop.Excel._Worksheet)worksheet).PivotTables(1)).get_DataFields(1)).Name.ToString() == StringTable.Decode(365492);
									if (dataFieldOk)
									{
										MaintenanceRunner.MarkPassed(2203, true, false);
										score++;
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(2203, false, false, -1);
									}
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(2204, false, false, -1);
								}
							}
							else
							{
								bool hasManyPivots = ((Microsoft.Office.Interop.Excel.PivotTables)((Microsoft.Office.Interop.Excel._Worksheet)ExcelHost.Application2.ActiveWorkbook.ActiveSheet).PivotTables(Type.Missing)).Count > 1;
								if (hasManyPivots)
								{
									MaintenanceRunner.MarkPassed(2206, true, true);
									errors += MaintenanceRunner.FailMessage(2205, false, false, -1);
								}
								else
								{
									MaintenanceRunner.MarkPassed(2205, true, true);
									errors += MaintenanceRunner.FailMessage(2206, false, false, -1);
								}
							}
						}
						else
						{
							errors += MaintenanceRunner.FailMessage(2207, false, false, -1);
						}
					}
					else
					{
						MaintenanceRunner.MarkPassed(2205, true, true);
						errors += MaintenanceRunner.FailMessage(2208, false, false, -1);
					}
				}
				catch
				{
					// Grading stops at the first uncaught exception. Items already marked stay
					// marked, and the partial score is kept.
					gradingFailed = true;
				}
			}
			else
			{
				// This runs only when the open failed, because no check has added text to errors
				// by then.
				errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
			}
			// PerformanceMode zeroes the score and also blocks the no-error path below.
			bool cancelled = ExcelHost.RunOptions.PerformanceMode;
			if (cancelled)
			{
				score = 0;
			}
			// When neither condition holds, the running score is returned without reporting,
			// printing or closing sessions.
			bool shouldReport = StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch;
			if (shouldReport)
			{
				bool noErrors = errors == "" && !gradingFailed && !ExcelHost.RunOptions.PerformanceMode;
				if (noErrors)
				{
					MaintenanceRunner.CloseOfficeSessions();
					// The score is replaced by the MaxScore of the entry at ResultIndex, so on
					// this path the running count does not matter. The call returns 0 if
					// ResultReporter.Report returns false.
					score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
					bool saved = ResultReporter.Report(questionId, score, score.ToString() + errors);
					if (saved)
					{
						return score;
					}
					return 0;
				}
				else
				{
					// The partial score is printed with the finalized error text and then
					// returned. For example, a correct pivot with a wrong data field name ends
					// with 5.
					errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
					// The values are copied into object locals because PrintDocument takes them by
					// ref as object.
					object application = ExcelHost.Application2;
					object workbook = ExcelHost.ActiveWorkbook;
					MaintenanceRunner.PrintDocument(ref application, ref workbook, errors, score, true, true);
					MaintenanceRunner.CloseOfficeSessions();
				}
			}
			return score;
		}
	}
}
