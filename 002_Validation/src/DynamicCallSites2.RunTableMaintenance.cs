/*
 * Grades an Access database for one question and returns its score. It opens the database file
 * and, if the visible Access instance has that same file as its current project, walks the DAO
 * TableDefs. First it checks the fields of one named table, then checks every other plain table
 * for a Long and a Text field. Each check builds per-item results that MergeResults folds into
 * items[0], and cleared flags from items[0] are copied back into MaintenanceRunner.SharedFlags. An
 * ADO query on the same file must then return exactly 495 rows, and the report and score go to
 * ResultReporter or FinalizeErrors depending on batch state and configuration.
 */
using System;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using Microsoft.CSharp;
using Microsoft.Office.Interop.Access.Dao;


namespace Validation
{
	internal partial class DynamicCallSites2
	{
		/// <summary>
		/// Returns MaxScore from DynamicBinder when the report is empty in the batch branch and
		/// ResultReporter accepts it. It returns 0 if reporting fails, the partial score when the
		/// report has content, and 0 when the window is hidden or the batch condition does not
		/// hold.
		/// </summary>
		public static int RunTableMaintenance(int questionId)
		{
			string report = "";
			int index = 0;
			int fieldIndex = 0;
			int score = 0;
			int rowCount = 0;
			string query = "";
			int itemIndex = 0;
			// The array starts with one slot while itemIndex is -1, so the first kept field
			// resizes to itemIndex + 1 = 1 and reuses that slot.
			DynamicCallSites2.CandidateResult[] items = new DynamicCallSites2.CandidateResult[1];
			bool found = false;
			object recordsAffected = null;
			string fieldName = "";
			string message = "";
			bool messageAdded = false;
			string tableName = "";
			string firstField = "";
			string secondField = "";
			string keyField = "";
			// The last slot stays null until the ending is chosen below, so string.Concat is only
			// called after it is filled.
			string[] pathParts = {
				StateHolder.DatabasePath,
				StringTable.Decode(115500),
				databaseFileName,
				StringTable.Decode(1005),
				null
			};
			int lastPart = 4;
			bool useFirstExtension;
			// useFirstExtension ends up true when any of the four mode flags is set; the ADO
			// connection string branch below tests the same four flags and must stay in step.
			if (DynamicCallSites2.IsCompactMode || DynamicCallSites2.IsRepairMode)
			{
				useFirstExtension = true;
			}
			else
			{
				useFirstExtension = DynamicCallSites2.IsLegacyFormat || DynamicCallSites2.IsAuditMode;
			}
			pathParts[lastPart] = MaintenanceRunner.Choose(useFirstExtension, StringTable.Decode(172839), StringTable.Decode(172850));
			bool opened = DynamicCallSites2.OpenDatabase(string.Concat(pathParts));
			MemoryCleaner.Refresh();
			// Grading happens only while the Access window is visible; otherwise the score is 0
			// and only FinalizeErrors runs.
			if (Validation.DynamicCallSites3.Application2.Visible)
			{
				// The current project must be the expected file with one of two endings; both
				// sides are lowered so the comparison ignores case.
				if (Validation.DynamicCallSites3.Application2.CurrentProject.FullName.ToLower() == string.Concat(StateHolder.DatabasePath, StringTable.Decode(115500), databaseFileName, StringTable.Decode(150668)).ToLower() || Validation.DynamicCallSites3.Application2.CurrentProject.FullName.ToLower() == string.Concat(StateHolder.DatabasePath, StringTable.Decode(115500), databaseFileName, StringTable.Decode(115531)).ToLower())
				{
					bool prepared = DynamicCallSites2.AttachApplication(ref Validation.DynamicCallSites3.Application2);
					score = 0;
					index = 0;
					fieldIndex = 0;
					report = "";
					query = "";
					found = false;
					// Despite its name, fieldName holds a table name and is used to index
					// TableDefs.
					fieldName = StringTable.Decode(175621);
					itemIndex = -1;
					bool tableMissing = false;
					// Reading Fields.Count throws when the table does not exist, and the catch
					// turns that into tableMissing instead of letting the exception escape.
					try
					{
						index = (int)Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[fieldName].Fields.Count;
					}
					catch
					{
						tableMissing = true;
					}
					if (!tableMissing)
					{
						MaintenanceRunner.MarkPassed(2442, true, false);
						index = 0;
						while (index <= (int)(Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[fieldName].Fields.Count - 1))
						{
							// Three named fields are skipped; every other field of the table
							// becomes its own result item.
							if (Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[fieldName].Fields[index].Name.ToString() != StringTable.Decode(175717))
							{
								if (Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[fieldName].Fields[index].Name.ToString() != StringTable.Decode(118606))
								{
									if (Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[fieldName].Fields[index].Name.ToString() != StringTable.Decode(175767))
									{
										itemIndex++;
										Array.Resize<DynamicCallSites2.CandidateResult>(ref items, itemIndex + 1);
										Array.Resize<string>(ref items[itemIndex].Tags, 1);
										// Every item starts from a copy of the shared flags, so a
										// step marked on one item's Codes is not marked on the others.
										items[itemIndex].Codes = (int[])MaintenanceRunner.SharedFlags.Clone();
										items[itemIndex].Level = itemIndex;
										int itemNumber = itemIndex;
										// DAO type 4 is dbLong. A Long field adds 1.0 to the
										// item's Rating and marks 2440 on that item's own Codes;
										// any other type records a failure message in Tags and
										// Title.
										if (Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[fieldName].Fields[index].Type == 4)
										{
											MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[fieldName].Fields[index].Name.ToString());
											MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), fieldName);
											MaintenanceRunner.MarkPassed(2440, ref items[itemIndex].Codes, true);
											items[itemIndex].Rating += 1.0;
										}
										else
										{
											message = "";
											MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[fieldName].Fields[index].Name.ToString());
											MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), fieldName);
											message = MaintenanceRunner.FailMessage(2440, true, true, itemNumber);
											DynamicCallSites2.AppendMessage(ref items[itemIndex].Tags, message);
											items[itemIndex].Title = string.Concat(items[itemIndex].Title, message, Environment.NewLine);
										}
									}
								}
							}
							index++;
						}
						if (itemIndex >= 0)
						{
							// After MergeResults, items[0] is read as the combined result for all
							// fields.
							DynamicCallSites2.MergeResults(ref items, StringTable.Decode(175829), true);
							// Flags are scanned from index 1, so slot 0 is untouched. A zero in
							// the merged Codes clears the shared flag, while nonzero values never
							// set it again, so this step can only clear shared flags.
							index = 1;
							while (index <= (int)items[0].Codes.GetUpperBound(0))
							{
								if (items[0].Codes[index] == 0)
								{
									MaintenanceRunner.SharedFlags[index] = 0;
								}
								index++;
							}
							MaintenanceRunner.MarkPassed(2441, true, true);
							report += items[0].Title;
							// The cast truncates the rating, so 3.0 adds 3 and 2.5 would add 2.
							score += (int)items[0].Rating;
							MaintenanceRunner.CommitResult(items[0].Level);
						}
						else
						{
							report += MaintenanceRunner.FailMessage(2441, false, false, -1);
						}
					}
					else
					{
						report += MaintenanceRunner.FailMessage(2442, false, false, -1);
					}
					// The item list and counter are reset so the second pass over all tables
					// starts empty.
					itemIndex = -1;
					items = new DynamicCallSites2.CandidateResult[1];
					index = 0;
					while (index <= Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs.Count - 1)
					{
						// The table already checked above is skipped, compared case-insensitively.
						if (Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[index].Name.ToString().ToLower() != StringTable.Decode(175621).ToLower())
						{
							// Only tables with no DAO attribute flags set are graded, which leaves
							// out system tables.
							if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Attributes == 0)
							{
								itemIndex++;
								Array.Resize<DynamicCallSites2.CandidateResult>(ref items, itemIndex + 1);
								Array.Resize<string>(ref items[itemIndex].Tags, 1);
								items[itemIndex].Codes = (int[])MaintenanceRunner.SharedFlags.Clone();
								items[itemIndex].Level = itemIndex;
								int itemNumber = itemIndex;
								// tableName is overwritten for each graded table, so the query
								// below uses the last one visited. firstField and secondField
								// change only for tables with exactly two fields, so they may come
								// from an earlier table or stay empty.
								tableName = Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[index].Name.ToString();
								if (Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[index].Fields.Count == 2)
								{
									firstField = Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[index].Fields[0].Name.ToString();
									secondField = Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[index].Fields[1].Name.ToString();
								}
								items[itemIndex].Author = Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[index].Name.ToString();
								fieldIndex = 0;
								// The search stops at the first dbLong field; found stays false if
								// the table has none.
								while (fieldIndex <= Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Fields.Count - 1)
								{
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Fields[fieldIndex].Type == 4)
									{
										found = true;
										break;
									}
									fieldIndex++;
								}
								if (found)
								{
									MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[index].Name.ToString());
									MaintenanceRunner.MarkPassed(2443, ref items[itemIndex].Codes, true);
									items[itemIndex].Rating += 1.0;
								}
								else
								{
									message = "";
									MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[index].Name.ToString());
									message = MaintenanceRunner.FailMessage(2443, true, true, itemNumber);
									DynamicCallSites2.AppendMessage(ref items[itemIndex].Tags, message);
									// messageAdded is never reset, so one failure in any table
									// blocks the extra 2443 mark on the merged result.
									messageAdded = true;
									items[itemIndex].Title = string.Concat(items[itemIndex].Title, message);
								}
								// found is cleared so the dbText search (type 10) below does not
								// inherit the previous result.
								found = false;
								fieldIndex = 0;
								while (fieldIndex <= Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Fields.Count - 1)
								{
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Fields[fieldIndex].Type == 10)
									{
										found = true;
										break;
									}
									fieldIndex++;
								}
								if (found)
								{
									items[itemIndex].Rating += 1.0;
									MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[index].Name.ToString());
									MaintenanceRunner.MarkPassed(2443, ref items[itemIndex].Codes, true);
								}
								else
								{
									MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), Validation.DynamicCallSites3.Application2.CurrentDb().TableDefs[index].Name.ToString());
									message = MaintenanceRunner.FailMessage(2443, true, true, itemNumber);
									DynamicCallSites2.AppendMessage(ref items[itemIndex].Tags, message);
									messageAdded = true;
									items[itemIndex].Title = string.Concat(items[itemIndex].Title, message);
								}
								// found is cleared again so the next table's Long search starts
								// false.
								found = false;
							}
						}
						index++;
					}
					if (itemIndex >= 0)
					{
						DynamicCallSites2.MergeResults(ref items, StringTable.Decode(175829), true);
						// 2443 is marked on the merged Codes only when no table failed either
						// check.
						if (!messageAdded)
						{
							MaintenanceRunner.MarkPassed(2443, ref items[0].Codes, true);
						}
						index = 1;
						while (index <= items[0].Codes.GetUpperBound(0))
						{
							if (items[0].Codes[index] == 0)
							{
								MaintenanceRunner.SharedFlags[index] = 0;
							}
							index++;
						}
						report += items[0].Title;
						score += (int)items[0].Rating;
						MaintenanceRunner.MarkPassed(2444, true, false);
						MaintenanceRunner.CommitResult(items[0].Level);
					}
					else
					{
						report += MaintenanceRunner.FailMessage(2444, false, false, -1);
					}
					// The connection uses a client-side cursor with 30-second connection and
					// command timeouts.
					ADODB.Connection connection = new ADODB.ConnectionClass();
					ADODB.Recordset recordset = null;
					connection.ConnectionTimeout = 30;
					connection.CommandTimeout = 30;
					connection.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
					if (DynamicCallSites2.IsCompactMode || DynamicCallSites2.IsRepairMode || DynamicCallSites2.IsLegacyFormat || DynamicCallSites2.IsAuditMode)
					{
						connection.ConnectionString = string.Concat(new string[]
						{
							StringTable.Decode(118748),
							StateHolder.DatabasePath,
							StringTable.Decode(115500),
							databaseFileName,
							StringTable.Decode(115531)
						});
					}
					else
					{
						connection.ConnectionString = string.Concat(new string[]
						{
							StringTable.Decode(175842),
							StateHolder.DatabasePath,
							StringTable.Decode(115500),
							databaseFileName,
							StringTable.Decode(150668)
						});
					}
					// The empty user and password arguments leave credentials to the connection
					// string, and -1 leaves the open options unspecified.
					connection.Open("", "", "", -1);
					int keyIndex = 0;
					// keyField becomes the first field of the named table that is not one of the
					// three excluded names. If every field is excluded, it keeps its earlier
					// value, which is empty.
					while (keyIndex < Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(175621)].Fields.Count)
					{
						if (!(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(175621)].Fields[keyIndex].Name.ToString().ToLower() == StringTable.Decode(175717).ToLower()) && !(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(175621)].Fields[keyIndex].Name.ToString().ToLower() == StringTable.Decode(118606).ToLower()) && !(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(175621)].Fields[keyIndex].Name.ToString().ToLower() == StringTable.Decode(175767).ToLower()))
						{
							keyField = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[StringTable.Decode(175621)].Fields[keyIndex].Name.ToString();
							break;
						}
						keyIndex++;
					}
					// The query joins the decoded pieces with the table, field and key names
					// gathered above, so it depends on the two-field table found in the second
					// pass.
					query = string.Concat(new string[]
					{
						StringTable.Decode(176602),
						tableName,
						StringTable.Decode(1005),
						firstField,
						StringTable.Decode(176617),
						tableName,
						StringTable.Decode(1005),
						secondField,
						StringTable.Decode(176622),
						tableName,
						StringTable.Decode(176669),
						keyField,
						StringTable.Decode(176692),
						tableName,
						StringTable.Decode(1005),
						firstField
					});
					recordset = connection.Execute(query, out recordsAffected, -1);
					rowCount = 0;
					// Counting stops once rowCount passes 500, so any larger result is counted as
					// 501 and still differs from 495.
					while (!recordset.EOF)
					{
						rowCount++;
						recordset.MoveNext();
						if (rowCount > 500)
						{
							break;
						}
					}
					// The second query runs only when the first did not return exactly 495 rows; a
					// match from either one passes.
					if (rowCount != 495)
					{
						query = string.Concat(new string[]
						{
							StringTable.Decode(176699),
							keyField,
							StringTable.Decode(176617),
							tableName,
							StringTable.Decode(1005),
							secondField,
							StringTable.Decode(176622),
							tableName,
							StringTable.Decode(176669),
							keyField,
							StringTable.Decode(176692),
							tableName,
							StringTable.Decode(1005),
							secondField
						});
						recordset = connection.Execute(query, out recordsAffected, -1);
						rowCount = 0;
						while (!recordset.EOF)
						{
							rowCount++;
							recordset.MoveNext();
							if (rowCount > 500)
							{
								break;
							}
						}
					}
					// A matching row count adds 1 to the score; otherwise the failure message for
					// 2445 joins the report.
					if (rowCount == 495)
					{
						MaintenanceRunner.MarkPassed(2445, true, false);
						score++;
					}
					else
					{
						report += MaintenanceRunner.FailMessage(2445, false, false, -1);
					}
					// The recordset is released and the connection closed before reporting, so the
					// database file is not left open.
					recordset = null;
					connection.Close();
					connection = null;
				}
				else
				{
					// A project path that does not match skips all checks, and only the
					// accumulated errors are finalized.
					report = MaintenanceRunner.FinalizeErrors(report, ref MaintenanceRunner.SharedFlags);
				}
				// With ResetCountOnFail set, any positive partial score is zeroed.
				if (score > 0 && Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail)
				{
					score = 0;
				}
				// Office sessions are closed before the result is reported or returned.
				MaintenanceRunner.CloseOfficeSessions();
				if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
				{
					// Full marks need an empty report and ResetCountOnFail off. The report text
					// sent is the score followed by the empty report, for example "10", and a
					// rejected report returns 0.
					if (report == "" && !Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail)
					{
						score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
						if (!ResultReporter.Report(questionId, score, string.Concat(score.ToString(), report)))
						{
							return 0;
						}
						return score;
					}
					else
					{
						// The finalized report is kept only in the shared state; the caller
						// receives just the partial score.
						report = MaintenanceRunner.FinalizeErrors(report, ref MaintenanceRunner.SharedFlags);
						return score;
					}
				}
			}
			else
			{
				score = 0;
				report = MaintenanceRunner.FinalizeErrors(report, ref MaintenanceRunner.SharedFlags);
				return score;
			}
			// Reached when the window is visible but neither the kind check nor IsBatch holds, so
			// nothing is reported.
			return 0;
		}
	}
}
