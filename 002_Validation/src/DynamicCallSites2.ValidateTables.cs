/*
 * Grades an Access database against a table-design task and returns a score. It builds the
 * expected database path from the configured Access version and the mode flags, opens it, and
 * grades only when the visible Access application has that exact project open. Each table created
 * on the current date, other than two excluded names, is examined: its fields are sorted into a
 * key, two number fields and a date field, then index and row-content checks add points to a
 * per-table score while failure messages accumulate. The best-scoring table's score and messages
 * become the result, which is returned only in one mode or in batch runs; otherwise 0 is returned.
 */
using Microsoft.Office.Interop.Access;

namespace Validation
{
	internal partial class DynamicCallSites2
	{
		public static int ValidateTables(int taskId)
		{
			// Recordset returned by the row query on the table being graded; it is reassigned for
			// each fully graded table.
			ADODB.Recordset d = null;
			// Failure messages for the table now being graded; cleared after each table and
			// finally replaced by the best table's messages.
			string e = "";
			int k = 0;
			// q is reused: first as the field index, then as the index-field position, then as the
			// count of matching row values.
			int q = 0;
			int s = 0;
			// Running score of the current table; each passed check adds 1.
			int v = 0;
			// x and @as hold the messages and score of the best table so far; x also receives
			// field-count failures for tables that are not graded in full.
			string x = "";
			int @as = 0;
			// Counts how often the two number fields and the date field appear in qualifying
			// unique indexes; 3 is needed to pass check 675.
			int by = 0;
			// Name of the table being graded; cleared when its grading ends.
			string de = "";
			string keyField = "";
			string firstNumberField = "";
			string secondNumberField = "";
			string dateField = "";
			int keyFieldFound = 0;
			int firstNumberFound = 0;
			int secondNumberFound = 0;
			int dateFieldFound = 0;
			bool candidateFound = false;
			object recordsAffected = null;
			bool primaryKeyFound = false;
			bool fieldCheckFailed = false;
			// Field names already given a role; a name in this list is skipped by every later role
			// assignment.
			string[] assignedFields = null;
			string databasePath = "";
			string firstExcludedTable = "";
			string secondExcludedTable = "";
			// The database file name and the two excluded table names depend on the configured
			// Access version; with an unknown version databasePath holds only the extension added below.
			if (StateHolder.AccessVersion == StringTable.Decode(1986))
			{
				databasePath = StateHolder.DatabasePath + StringTable.Decode(175252);
				firstExcludedTable = StringTable.Decode(141781);
				secondExcludedTable = StringTable.Decode(175510);
			}
			else if (StateHolder.AccessVersion == StringTable.Decode(36425))
			{
				databasePath = StateHolder.DatabasePath + StringTable.Decode(175295);
				firstExcludedTable = StringTable.Decode(141852);
				secondExcludedTable = StringTable.Decode(175527);
			}
			else if (StateHolder.AccessVersion == StringTable.Decode(17179))
			{
				databasePath = StateHolder.DatabasePath + StringTable.Decode(175359);
				firstExcludedTable = StringTable.Decode(175542);
				secondExcludedTable = StringTable.Decode(175398);
			}
			// The extension appended depends on whether any of the four mode flags is set.
			if (IsCompactMode || IsRepairMode || IsLegacyFormat || IsAuditMode)
			{
				databasePath += StringTable.Decode(115531);
			}
			else
			{
				databasePath += StringTable.Decode(150668);
			}
			// Lowercased so that the comparison with the open project's lowercased full name
			// ignores case.
			databasePath = databasePath.ToLower();
			OpenDatabase(databasePath);
			MemoryCleaner.Refresh();
			// Grading needs a visible Access instance whose open project is this file.
			if (Validation.DynamicCallSites3.Application2.Visible)
			{
				// If a different project is open, no table is graded and only the finalized, empty
				// message string reaches the common tail.
				if (Validation.DynamicCallSites3.Application2.CurrentProject.FullName.ToLower() == databasePath)
				{
					v = 0;
					k = 0;
					s = 0;
					e = "";
					x = "";
					// The table count is read once, and the loop addresses TableDefs by position.
					int tableCount = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs.Count;
					for (k = 0; k < tableCount; k++)
					{
						// A table qualifies only when its creation day, month and year all equal
						// those of CurrentDate, compared as three separate parts.
						if ((MaintenanceRunner.GetDay(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].DateCreated.ToString()) == MaintenanceRunner.GetDay(MaintenanceRunner.CurrentDate().ToString())))
						{
							if ((MaintenanceRunner.GetMonth(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].DateCreated.ToString()) == MaintenanceRunner.GetMonth(MaintenanceRunner.CurrentDate().ToString())))
							{
								if ((MaintenanceRunner.GetYear(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].DateCreated.ToString()) == MaintenanceRunner.GetYear(MaintenanceRunner.CurrentDate().ToString())))
								{
									// The two tables named in firstExcludedTable and secondExcludedTable are excluded from grading
									// even when created on the reference date.
									if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Name != firstExcludedTable))
									{
										if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Name != secondExcludedTable))
										{
											// Set before the field-count check, so even a table
											// with the wrong number of fields satisfies check 678
											// later.
											candidateFound = true;
											de = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Name;
											// Only tables with exactly 3 or 4 fields are graded in
											// full; the others go to the field-count failure
											// branch below.
											if (((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields.Count == 4) || (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields.Count == 3)))
											{
												// Check 677 passes for each table with an acceptable
												// field count, and its point is the first one added
												// to v.
												MaintenanceRunner.MarkPassed(677, true, true);
												v++;
												// Holds the field count here and is reused for the
												// index count later.
												int fieldOrIndexCount = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields.Count;
												for (q = 0; q < fieldOrIndexCount; q++)
												{
													// Type 4 fields that lead a primary index become the
													// key field; the first is recorded in keyField and added
													// to assignedFields so the later checks skip it.
													if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Type == 4))
													{
														if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Indexes.Count > 0))
														{
															int indexCount = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Indexes.Count;
															for (s = 0; s < indexCount; s++)
															{
																// A field becomes the key only when it is the first
																// field of a primary index; the break stops the
																// index scan once the key is claimed.
																if ((Validation.DynamicCallSites.GetIndexFieldName(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Indexes[s], 0) == Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name.ToString()))
																{
																	if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Indexes[s].Primary)
																	{
																		if (!ContainsName(assignedFields, Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name.ToString(), true))
																		{
																			keyField = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
																			AddName(ref assignedFields, keyField);
																			primaryKeyFound = true;
																			break;
																		}
																	}
																}
															}
															// primaryKeyFound is not reset per field, so once a
															// key is found keyFieldFound stays 1 for the rest of
															// this table.
															if (primaryKeyFound)
															{
																keyFieldFound = 1;
															}
														}
													}
													// The remaining type 4 fields fill firstNumberField first, then
													// secondNumberField; assignedFields keeps a name from being assigned twice.
													if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Type == 4))
													{
														if (!ContainsName(assignedFields, Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name, true))
														{
															if (firstNumberField == "")
															{
																firstNumberField = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
																AddName(ref assignedFields, firstNumberField);
																firstNumberFound = 1;
															}
														}
													}
													// The first non-key type 4 field was just added to
													// assignedFields, so this block takes only a later
													// one; if a third such field exists, it overwrites
													// secondNumberField.
													if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Type == 4))
													{
														if (!ContainsName(assignedFields, Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name, true))
														{
															if (firstNumberField != "")
															{
																secondNumberField = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
																AddName(ref assignedFields, secondNumberField);
																secondNumberFound = 1;
															}
														}
													}
													// An unclaimed type 8 field becomes the date field;
													// a later type 8 field with another name overwrites
													// it the same way.
													if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Type == 8))
													{
														if (!ContainsName(assignedFields, Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name, true))
														{
															dateField = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
															dateFieldFound = 1;
															AddName(ref assignedFields, dateField);
														}
													}
													// Positional fallback: when no type-based name is
													// set, columns 2, 3 and 4 supply the names without
													// setting the found flags, so the related checks
													// still fail but the names feed the details and the
													// row query. Example: ID (type 4, primary), A
													// (text), B (type 4), D (type 8) give key ID, first
													// A by position, second B, date D; firstNumberFound
													// stays 0 and check 670 fails.
													if ((q == 1))
													{
														if (firstNumberField == "")
														{
															firstNumberField = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
														}
													}
													if ((q == 2))
													{
														if (secondNumberField == "")
														{
															secondNumberField = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
														}
													}
													if ((q == 3))
													{
														if (dateField == "")
														{
															dateField = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
														}
													}
												}
												// Each role found by type adds a point; a missing
												// role records the field and table names as details
												// and appends the check 670 message.
												if ((keyFieldFound == 1))
												{
													v++;
												}
												else
												{
													MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), keyField);
													MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), de);
													fieldCheckFailed = true;
													e += MaintenanceRunner.FailMessage(670, true, false, -1);
												}
												if ((firstNumberFound == 1))
												{
													v++;
												}
												else
												{
													MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), firstNumberField);
													MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), de);
													fieldCheckFailed = true;
													e += MaintenanceRunner.FailMessage(670, true, false, -1);
												}
												// A 3-field table has no second number field, so
												// this point is granted whenever the count is 3; a
												// 4-field table needs secondNumberFound.
												if ((secondNumberFound == 1) && (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields.Count == 4))
												{
													v++;
												}
												else if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields.Count == 3))
												{
													v++;
												}
												else
												{
													MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), secondNumberField);
													MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), de);
													fieldCheckFailed = true;
													e += MaintenanceRunner.FailMessage(670, true, false, -1);
												}
												if ((dateFieldFound == 1))
												{
													v++;
												}
												else
												{
													MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), dateField);
													MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), de);
													fieldCheckFailed = true;
													e += MaintenanceRunner.FailMessage(670, true, false, -1);
												}
												fieldOrIndexCount = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes.Count;
												for (s = 0; s < fieldOrIndexCount; s++)
												{
													if ((GetMemberValue(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Fields, StringTable.Decode(93794)).ToString() == StringTable.Decode(16461)))
													{
														if (!((Validation.DynamicCallSites.GetIndexFieldName(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s], 0) == firstNumberField) || (Validation.DynamicCallSites.GetIndexFieldName(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s], 0) == keyField)))
														{
															continue;
														}
														if (!Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Unique)
														{
															break;
														}
													}
												}
												// Check 670 passes only if none of the four role
												// checks failed.
												if (!fieldCheckFailed)
												{
													MaintenanceRunner.MarkPassed(670, true, true);
												}
												// Check 674 is marked passed and scored for every
												// fully graded table, with no condition.
												MaintenanceRunner.MarkPassed(674, true, false);
												v++;
												by = 0;
												// Only indexes whose field-collection member value
												// equals the decoded constant are scanned, and that
												// same value, parsed as an integer, bounds the loop
												// over their field positions.
												fieldOrIndexCount = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes.Count;
												for (s = 0; s < fieldOrIndexCount; s++)
												{
													if ((GetMemberValue(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Fields, StringTable.Decode(93794)).ToString() == StringTable.Decode(37978)))
													{
														int indexFieldCount = int.Parse(GetMemberValue(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Fields, StringTable.Decode(93794)).ToString());
														for (q = 0; q < indexFieldCount; q++)
														{
															string indexFieldName = Validation.DynamicCallSites.GetIndexFieldName(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s], q);
															// Each position that names one of the three role
															// fields in a unique index adds 1, so a field that
															// appears in two such indexes counts twice.
															if ((indexFieldName == firstNumberField))
															{
																if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Unique)
																{
																	by++;
																}
															}
															if ((indexFieldName == secondNumberField))
															{
																if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Unique)
																{
																	by++;
																}
															}
															if ((indexFieldName == dateField))
															{
																if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Unique)
																{
																	by++;
																}
															}
														}
													}
												}
												// For example, one qualifying unique index that
												// contains the first number, second number and date
												// fields gives by = 3 and passes check 675.
												if ((by == 3))
												{
													MaintenanceRunner.MarkPassed(675, true, false);
													v++;
												}
												else
												{
													e += MaintenanceRunner.FailMessage(675, false, false, -1);
												}
												d = null;
												// The query text is built around the table name de,
												// and its rows are scanned below.
												d = Validation.DynamicCallSites3.Application2.CurrentProject.Connection.Execute(StringTable.Decode(175470) + de + StringTable.Decode(38086), out recordsAffected);
												// From here q counts matching values summed over all
												// rows of the table.
												q = 0;
												while (!d.EOF)
												{
													// Rows count only when all three role names are
													// non-empty; in a 3-field table the date name can
													// come only from a type 8 field, since the
													// fourth-column fallback never runs.
													if ((firstNumberField != ""))
													{
														if ((secondNumberField != ""))
														{
															if ((dateField != ""))
															{
																try
																{
																	// Each test passes on either decoded literal or on a
																	// date equal to CheckYear; the || short-circuits, so
																	// DateTime.Parse runs only when both literals
																	// differ, and any parse or field-access exception
																	// just leaves q unchanged.
																	if ((d.Fields[firstNumberField].Value.ToString() == StringTable.Decode(16461) || (d.Fields[firstNumberField].Value.ToString() == StringTable.Decode(38577) || System.DateTime.Parse(d.Fields[firstNumberField].Value.ToString()) == System.DateTime.Parse(Validation.DynamicCallSites3.ConfigConstants.CheckYear))))
																	{
																		q++;
																	}
																}
																catch
																{
																}
																try
																{
																	if ((d.Fields[secondNumberField].Value.ToString() == StringTable.Decode(16461) || (d.Fields[secondNumberField].Value.ToString() == StringTable.Decode(38577) || System.DateTime.Parse(d.Fields[secondNumberField].Value.ToString()) == System.DateTime.Parse(Validation.DynamicCallSites3.ConfigConstants.CheckYear))))
																	{
																		q++;
																	}
																}
																catch
																{
																}
																try
																{
																	if ((d.Fields[dateField].Value.ToString() == StringTable.Decode(16461) || (d.Fields[dateField].Value.ToString() == StringTable.Decode(38577) || System.DateTime.Parse(d.Fields[dateField].Value.ToString()) == System.DateTime.Parse(Validation.DynamicCallSites3.ConfigConstants.CheckYear))))
																	{
																		q++;
																	}
																}
																catch
																{
																}
																try
																{
																	// The second group repeats the three fields against
																	// CheckDate and another literal, so a single row can
																	// add up to 6.
																	if ((d.Fields[firstNumberField].Value.ToString() == StringTable.Decode(16461) || (d.Fields[firstNumberField].Value.ToString() == StringTable.Decode(38012) || System.DateTime.Parse(d.Fields[firstNumberField].Value.ToString()) == System.DateTime.Parse(Validation.DynamicCallSites3.ConfigConstants.CheckDate))))
																	{
																		q++;
																	}
																}
																catch
																{
																}
																try
																{
																	if ((d.Fields[secondNumberField].Value.ToString() == StringTable.Decode(16461) || (d.Fields[secondNumberField].Value.ToString() == StringTable.Decode(38012) || System.DateTime.Parse(d.Fields[secondNumberField].Value.ToString()) == System.DateTime.Parse(Validation.DynamicCallSites3.ConfigConstants.CheckDate))))
																	{
																		q++;
																	}
																}
																catch
																{
																}
																try
																{
																	if ((d.Fields[dateField].Value.ToString() == StringTable.Decode(16461) || (d.Fields[dateField].Value.ToString() == StringTable.Decode(38012) || System.DateTime.Parse(d.Fields[dateField].Value.ToString()) == System.DateTime.Parse(Validation.DynamicCallSites3.ConfigConstants.CheckDate))))
																	{
																		q++;
																	}
																}
																catch
																{
																}
															}
														}
													}
													// The loop ends at EOF, so a table with no rows
													// leaves q at 0 and fails check 676.
													d.MoveNext();
												}
												// Passes with 6, 7 or 8 matches summed over all
												// rows: two rows matching 3 tests each give 6, and
												// so does one row that matches every test.
												if ((q == 8 || (q == 7 || q == 6)))
												{
													MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), de);
													MaintenanceRunner.MarkPassed(676, true, false);
													v++;
												}
												else
												{
													MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), de);
													e += MaintenanceRunner.FailMessage(676, true, false, -1);
												}
												// Role flags and names are cleared before the next
												// candidate table; assignedFields and
												// fieldCheckFailed are not cleared and carry over to
												// later tables.
												primaryKeyFound = false;
												keyFieldFound = 0;
												firstNumberFound = 0;
												secondNumberFound = 0;
												dateFieldFound = 0;
												de = "";
												keyField = "";
												firstNumberField = "";
												secondNumberField = "";
												dateField = "";
												// Uses >=, so on a tie the later table wins: tables
												// scoring 5 and then 5 keep the second table's
												// messages.
												if ((v >= @as))
												{
													x = e;
													@as = v;
												}
												v = 0;
												e = "";
											}
											else
												if ((de.ToLower() != StringTable.Decode(175557)))
											{
												if ((de.ToLower() != StringTable.Decode(175594)))
												{
													MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), de);
													x += MaintenanceRunner.FailMessage(677, true, false, -1);
												}
											}
										}
									}
								}
							}
						}
					}
					// The best table's score and messages become the result.
					v = @as;
					e = x;
					// If no table created on the current date remained after the exclusions, check
					// 678 fails and the score is forced to 0.
					if (!candidateFound)
					{
						e += MaintenanceRunner.FailMessage(678, false, false, -1);
						v = 0;
					}
					else
					{
						MaintenanceRunner.MarkPassed(678, true, false);
					}
				}
				else
				{
					// Reached only when the open project is not the expected database.
					e = MaintenanceRunner.FinalizeErrors(e, ref MaintenanceRunner.SharedFlags);
				}
				// Sessions are closed on both the graded path and the mismatch path before the
				// result is handled.
				MaintenanceRunner.CloseOfficeSessions();
				// A score is returned only in this mode or in batch runs; otherwise execution
				// falls through and the method returns 0.
				if ((StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch))
				{
					// With no failure messages and ResetCountOnFail off, the full score comes from
					// the result entry's MaxScore instead of the counted points; if reporting
					// fails, 0 is returned.
					if ((e == "" && !Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail))
					{
						v = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
						if (ResultReporter.Report(taskId, v, v.ToString() + e))
						{
							return v;
						}
						return 0;
					}
					// With failures, or with ResetCountOnFail set, the counted best score is
					// returned after the messages are finalized.
					e = MaintenanceRunner.FinalizeErrors(e, ref MaintenanceRunner.SharedFlags);
					MaintenanceRunner.CloseOfficeSessions();
					return v;
				}
			}
			else
			{
				// When Access is not visible, nothing is graded and 0 is returned.
				MaintenanceRunner.CloseOfficeSessions();
				v = 0;
				e = MaintenanceRunner.FinalizeErrors(e, ref MaintenanceRunner.SharedFlags);
				return v;
			}
			return 0;
		}
	}
}
