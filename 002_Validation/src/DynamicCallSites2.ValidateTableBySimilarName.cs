/*
 * Grades a student's Access table by opening a version-specific database file through OpenDatabase
 * and then inspecting it through the running Application2 instance: DAO TableDefs for structure,
 * and the project's ADO connection for row data. The table is found first by exact name and,
 * failing that, by the closest fuzzy name among tables created this year. Its field count, nine
 * per-position field blocks (name, type, size, one text property on two of them and a lookup
 * definition on the last) and finally its row contents are then checked in that order. Passes go
 * to MaintenanceRunner.MarkPassed and are counted in score, while failures append FailMessage text
 * to errors. The row check also sets the shared ResetCountOnFail flag, which can zero the count
 * and bars the full-marks report.
 */
using System;
using Microsoft.Office.Interop.Access.Dao;

namespace Validation
{
	internal partial class DynamicCallSites2
	{
		/// <summary>
		/// Grades the table task for questionId. Each passed check is marked and counted, and each
		/// failed one appends its message to errors. A score is returned or reported only through
		/// the reporting branch at the end; everything else returns 0.
		/// </summary>
		public static int ValidateTableBySimilarName(int questionId)
		{
			// The recordset is only assigned by the row-content query near the end, after every
			// structural check has run.
			ADODB.Recordset recordset = null;
			string errors = "";
			int index = 0;
			int similarity = 0;
			// marker is reused in three roles: the number of fuzzy candidates collected, then the
			// best similarity seen while choosing among them, and later a flag that is 1 only when
			// 610 was earned. Each role writes it before reading it, except the final 611 test,
			// which reads whatever role last wrote it.
			int marker = 0;
			int score = 0;
			string tableName = "";
			string propertyValue = "";
			string codeField = "";
			string[] parts = null;
			string[] rowParts = null;
			int altSimilarity = 0;
			int position = 0;
			bool lookupValid = false;
			object recordsAffected = null;
			// candidates starts with one slot so candidates[0] can be read even when no table
			// qualifies. Each hit resizes the array to marker + 1, so the first hit fills slot 0
			// and three hits leave a length of 3 with an upper bound of 2.
			DynamicCallSites2.NamedValue[] candidates = new DynamicCallSites2.NamedValue[1];
			// versionFolder stays empty when StateHolder.AccessVersion matches neither of the two
			// strings. The paths then lose their version segment, and the per-version name choices
			// below fall through to their empty or unmatched cases.
			string versionFolder = "";
			if (StringTable.Decode(36425) == StateHolder.AccessVersion)
			{
				versionFolder = StringTable.Decode(36430);
			}
			else if (StringTable.Decode(1986) == StateHolder.AccessVersion)
			{
				versionFolder = StringTable.Decode(36412);
			}
			// The file name is the folder path, the version folder and a last segment picked by
			// Choose from the four mode flags, so any one of compact, repair, legacy or audit mode
			// selects the alternative file.
			bool opened = OpenDatabase(string.Concat(new string[]
			{
				StateHolder.DatabasePath,
				StringTable.Decode(115500),
				versionFolder,
				StringTable.Decode(1005),
				MaintenanceRunner.Choose(IsCompactMode || IsRepairMode || (IsLegacyFormat || IsAuditMode), StringTable.Decode(172839), StringTable.Decode(172850))
			}));
			MemoryCleaner.Refresh();
			// Every check depends on the Access window being visible. When it is not, nothing is
			// inspected, no session is closed and control falls to the final return of 0.
			if (Validation.DynamicCallSites3.Application2.Visible)
			{
				// Checks run only when the open project's full path matches one of two expected
				// file names in the version folder, compared after ToLower. Otherwise errors are
				// composed at the end and no check runs.
				if (Validation.DynamicCallSites3.Application2.CurrentProject.FullName.ToLower() == string.Concat(new string[]
				{
					StateHolder.DatabasePath,
					StringTable.Decode(115500),
					versionFolder,
					StringTable.Decode(150668)
				}).ToLower() || Validation.DynamicCallSites3.Application2.CurrentProject.FullName.ToLower() == string.Concat(new string[]
				{
					StateHolder.DatabasePath,
					StringTable.Decode(115500),
					versionFolder,
					StringTable.Decode(115531)
				}).ToLower())
				{
					// These resets clear the locals before the table search. index is set twice,
					// and the loop below relies only on the second assignment.
					similarity = 0;
					index = 0;
					marker = 0;
					errors = "";
					tableName = "";
					index = 0;
					// First pass: an exact, case-insensitive name match against two accepted names
					// per Access version. break keeps the first match in TableDefs order, and
					// tableName takes the database's own casing, which a later check compares exactly.
					while (index <= Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs.Count - 1)
					{
						if (StringTable.Decode(36425) == StateHolder.AccessVersion)
						{
							// Either of the two names counts as found here, but only the first of
							// the pair, 38319, can earn 579 below, and only when its casing is
							// exact.
							if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Name.ToLower() == StringTable.Decode(38319).ToLower() || Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Name.ToLower() == StringTable.Decode(116999).ToLower())
							{
								tableName = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Name;
								break;
							}
						}
						if (StringTable.Decode(1986) == StateHolder.AccessVersion)
						{
							// The other Access version uses its own pair, 172857 and 172870, with
							// 172857 being the one that can earn 579.
							if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Name.ToLower() == StringTable.Decode(172857).ToLower() || Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Name.ToLower() == StringTable.Decode(172870).ToLower())
							{
								tableName = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Name;
								break;
							}
						}
						index++;
					}
					if (tableName == null)
					{
						tableName = "";
					}
					// The fuzzy search runs only when the exact pass found nothing. It compares
					// each table's name with two reference names for the current version and
					// collects every table that scores above 50 against either.
					if (tableName == "")
					{
						marker = 0;
						similarity = 0;
						altSimilarity = 0;
						index = 0;
						while (index <= Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs.Count - 1)
						{
							// Only tables whose DateCreated falls in the current calendar year are
							// considered. A table created in an earlier year is never a candidate,
							// however close its name. The date is turned into text and parsed back
							// before its year is read.
							if (DateTime.Parse(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].DateCreated.ToString()).Year == MaintenanceRunner.CurrentDate().Year)
							{
								if (StringTable.Decode(36425) == StateHolder.AccessVersion)
								{
									// For this version the references are 38319 and 116999. Both
									// scores are computed for every table of the current year, and
									// they are replaced on each pass of the loop.
									similarity = Similarity(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Name.ToString(), StringTable.Decode(38319));
									altSimilarity = Similarity(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Name.ToString(), StringTable.Decode(116999));
								}
								else if (StringTable.Decode(1986) == StateHolder.AccessVersion)
								{
									// For the other version the second reference here is 172883,
									// while the exact pass used 172870.
									similarity = Similarity(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Name.ToString(), StringTable.Decode(172857));
									altSimilarity = Similarity(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Name.ToString(), StringTable.Decode(172883));
								}
								// The threshold is strict. A score of 51 against either reference
								// admits the table, while 50 against both does not.
								if (similarity > 50 || altSimilarity > 50)
								{
									Array.Resize<DynamicCallSites2.NamedValue>(ref candidates, marker + 1);
									candidates[marker].Name = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Name.ToString();
									// The stored Value is selected by whether similarity beats
									// altSimilarity, and is converted to float for the NamedValue
									// record.
									candidates[marker].Value = MaintenanceRunner.Choose(similarity > altSimilarity, (float)similarity, (float)altSimilarity);
									marker++;
								}
							}
							index++;
						}
						// With no hits, slot 0 still holds a default NamedValue, whose Name is
						// null rather than empty. So this test passes, the single-slot branch
						// copies null into tableName, and the null check below turns it back into
						// "".
						if (candidates[0].Name != "")
						{
							// An upper bound of 0 covers both the single-hit case and the no-hit
							// case. In the no-hit case slot 0 is the untouched default entry.
							if (candidates.GetUpperBound(0) == 0)
							{
								tableName = candidates[0].Name;
							}
							else
							{
								// marker now holds the best score so far, starting at 0. The
								// comparison is strict, so on a tie the earlier table in TableDefs
								// order is kept. With values 55, 80 and 80, the table in slot 1 is
								// chosen.
								marker = 0;
								index = 0;
								while (index <= candidates.GetUpperBound(0))
								{
									if (candidates[index].Value > (float)marker)
									{
										// The cast back to int loses nothing, because each Value
										// came from an int similarity.
										marker = (int)candidates[index].Value;
										tableName = candidates[index].Name;
									}
									index++;
								}
							}
						}
						else
						{
							tableName = "";
						}
					}
					// Needed after the fuzzy search, which can assign a null Name (see above).
					// Without it the != "" test below would treat null as a found table and index
					// TableDefs with null.
					if (tableName == null)
					{
						tableName = "";
					}
					// 616 is the only check recorded for finding a table, whether the exact pass
					// or the fuzzy pass found it. All remaining checks index TableDefs by this
					// name.
					if (tableName != "")
					{
						MaintenanceRunner.MarkPassed(616, true, false);
						// 579 demands the preferred name with exact casing for the active version.
						// A table found only by the fuzzy pass always fails here, because an
						// exactly cased preferred name would already have matched in the exact
						// pass.
						if ((tableName == StringTable.Decode(172857) && StringTable.Decode(1986) == StateHolder.AccessVersion) || (tableName == StringTable.Decode(38319) && StringTable.Decode(36425) == StateHolder.AccessVersion))
						{
							MaintenanceRunner.MarkPassed(579, true, false);
							score++;
						}
						else
						{
							errors += MaintenanceRunner.FailMessage(579, false, false, -1);
						}
						// The table needs exactly nine fields, so eight or ten both fail 580. The
						// per-field blocks below still run for whatever fields exist. Because a
						// skipped block records nothing, 580 is the check that reports a short
						// table.
						if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields.Count == 9)
						{
							MaintenanceRunner.MarkPassed(580, true, false);
							score++;
						}
						else
						{
							errors += MaintenanceRunner.FailMessage(580, false, false, -1);
						}
						// Block k runs only when the table has at least k fields. If FieldExists
						// reports the expected name, that field is judged wherever it sits.
						// Otherwise the field at position k - 1 is judged on type and size alone,
						// inside a try whose empty catch records nothing.
						if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields.Count >= 1)
						{
							string fieldName;
							if (StringTable.Decode(36425) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(73295);
							}
							else if (StringTable.Decode(1986) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(48207);
							}
							else
							{
								fieldName = "";
							}
							// The name-based path records both the name check and the type check.
							// The positional fallback cannot fail the name, because it never tests
							// it.
							if (FieldExists(tableName, fieldName))
							{
								// DAO finds Fields[fieldName] regardless of case. This ordinal
								// comparison is therefore what fails a field whose stored name
								// differs only in casing.
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Name.ToString() == fieldName)
								{
									MaintenanceRunner.MarkPassed(581, true, false);
									score++;
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(581, false, false, -1);
								}
								// Only the Long Integer type passes 582. Other numeric types such
								// as Integer or Double fail.
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Type == (short)DataTypeEnum.dbLong)
								{
									MaintenanceRunner.MarkPassed(582, true, false);
									score++;
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(582, false, false, -1);
								}
							}
							else
							{
								// In the fallback the first field's name is neither marked nor
								// failed. An exception from the collection or the Type read is
								// swallowed and adds no message.
								try
								{
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[0].Type == (short)DataTypeEnum.dbLong)
									{
										MaintenanceRunner.MarkPassed(582, true, false);
										score++;
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(582, false, false, -1);
									}
								}
								catch
								{
								}
							}
						}
						// The second field must be Text. Its size is tested only after the type
						// passes, so a non-Text field fails 585 and leaves 584 unrecorded.
						if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields.Count >= 2)
						{
							string fieldName;
							if (StringTable.Decode(36425) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(172896);
							}
							else if (StringTable.Decode(1986) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(71054);
							}
							else
							{
								fieldName = "";
							}
							if (FieldExists(tableName, fieldName))
							{
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Name.ToString() == fieldName)
								{
									MaintenanceRunner.MarkPassed(583, true, false);
									score++;
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(583, false, false, -1);
								}
								// 585 is the type check and 584 the size check for this field. The
								// Size here is the Text length that DAO reports.
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Type == (short)DataTypeEnum.dbText)
								{
									MaintenanceRunner.MarkPassed(585, true, false);
									score++;
									// The size test is strict: a length of 15 fails and 16 passes.
									// The third, sixth and seventh fields use the same bound.
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Size > 15)
									{
										MaintenanceRunner.MarkPassed(584, true, false);
										score++;
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(584, false, false, -1);
									}
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(585, false, false, -1);
								}
							}
							else
							{
								try
								{
									// The positional fallback judges index 1 with the same type
									// and size rules. A failure message is appended only when the
									// Type read succeeds.
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[1].Type == (short)DataTypeEnum.dbText)
									{
										MaintenanceRunner.MarkPassed(585, true, false);
										score++;
										if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[1].Size > 15)
										{
											MaintenanceRunner.MarkPassed(584, true, false);
											score++;
										}
										else
										{
											errors += MaintenanceRunner.FailMessage(584, false, false, -1);
										}
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(585, false, false, -1);
									}
								}
								catch
								{
								}
							}
						}
						// The third field mirrors the second, with 586 for the name, 588 for the
						// type and 587 for a size above 15.
						if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields.Count >= 3)
						{
							string fieldName;
							if (StringTable.Decode(36425) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(172923);
							}
							else if (StringTable.Decode(1986) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(73248);
							}
							else
							{
								fieldName = "";
							}
							if (FieldExists(tableName, fieldName))
							{
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Name.ToString() == fieldName)
								{
									MaintenanceRunner.MarkPassed(586, true, false);
									score++;
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(586, false, false, -1);
								}
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Type == (short)DataTypeEnum.dbText)
								{
									MaintenanceRunner.MarkPassed(588, true, false);
									score++;
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Size > 15)
									{
										MaintenanceRunner.MarkPassed(587, true, false);
										score++;
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(587, false, false, -1);
									}
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(588, false, false, -1);
								}
							}
							else
							{
								try
								{
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[2].Type == (short)DataTypeEnum.dbText)
									{
										MaintenanceRunner.MarkPassed(588, true, false);
										score++;
										if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[2].Size > 15)
										{
											MaintenanceRunner.MarkPassed(587, true, false);
											score++;
										}
										else
										{
											errors += MaintenanceRunner.FailMessage(587, false, false, -1);
										}
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(588, false, false, -1);
									}
								}
								catch
								{
								}
							}
						}
						// The fourth field records 589 for the name, 593 for Text, 590 for the
						// size and 591 for one of its properties. The property is checked only
						// after the type passes.
						if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields.Count >= 4)
						{
							string fieldName;
							if (StringTable.Decode(36425) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(172956);
							}
							else if (StringTable.Decode(1986) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(116240);
							}
							else
							{
								fieldName = "";
							}
							if (FieldExists(tableName, fieldName))
							{
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Name.ToString() == fieldName)
								{
									MaintenanceRunner.MarkPassed(589, true, false);
									score++;
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(589, false, false, -1);
								}
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Type == (short)DataTypeEnum.dbText)
								{
									MaintenanceRunner.MarkPassed(593, true, false);
									score++;
									// This block alone uses >= 15, so a length of 15 passes 590
									// here but would fail in the neighbouring blocks.
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Size >= 15)
									{
										MaintenanceRunner.MarkPassed(590, true, false);
										score++;
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(590, false, false, -1);
									}
									// A field without the property 47868 makes DAO throw. This
									// inner catch turns that into a 591 failure, unlike the
									// block's outer fallback catch, which records nothing.
									try
									{
										// Every Chr(34) double quote in the property text is
										// replaced by the 32127 string, and then every occurrence
										// of the 172967 string is removed. Only after both steps
										// is the value compared.
										propertyValue = MaintenanceRunner.Replace(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(47868)].Value.ToString(), MaintenanceRunner.Chr(34), StringTable.Decode(32127), 1, -1, 1);
										propertyValue = propertyValue.Replace(StringTable.Decode(172967), "");
										// The comparison is ordinal equality against a fixed list
										// of accepted values. Any difference in case or spacing
										// that survives the normalization fails 591.
										if (propertyValue == StringTable.Decode(172970) || propertyValue == StringTable.Decode(173013) || propertyValue == StringTable.Decode(173056) || propertyValue == StringTable.Decode(173093) || propertyValue == StringTable.Decode(173130) || propertyValue == StringTable.Decode(173175) || propertyValue == StringTable.Decode(173220) || propertyValue == StringTable.Decode(173265) || propertyValue == StringTable.Decode(173310) || propertyValue == StringTable.Decode(173353) || propertyValue == StringTable.Decode(173396) || propertyValue == StringTable.Decode(173439) || propertyValue == StringTable.Decode(173482) || propertyValue == StringTable.Decode(173523) || propertyValue == StringTable.Decode(172970) || propertyValue == StringTable.Decode(173013) || propertyValue == StringTable.Decode(173564) || propertyValue == StringTable.Decode(173056) || propertyValue == StringTable.Decode(173093))
										{
											MaintenanceRunner.MarkPassed(591, true, false);
											score++;
										}
										else
										{
											errors += MaintenanceRunner.FailMessage(591, false, false, -1);
										}
									}
									catch
									{
										errors += MaintenanceRunner.FailMessage(591, false, false, -1);
									}
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(593, false, false, -1);
								}
							}
							else
							{
								try
								{
									// The fallback for index 3 applies the same type, size and
									// property rules as the name-based path. Inside the outer try,
									// a missing property still becomes a 591 failure through the
									// inner catch.
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[3].Type == (short)DataTypeEnum.dbText)
									{
										MaintenanceRunner.MarkPassed(593, true, false);
										score++;
										if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[3].Size >= 15)
										{
											MaintenanceRunner.MarkPassed(590, true, false);
											score++;
										}
										else
										{
											errors += MaintenanceRunner.FailMessage(590, false, false, -1);
										}
										try
										{
											propertyValue = MaintenanceRunner.Replace(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[3].Properties[StringTable.Decode(47868)].Value.ToString(), MaintenanceRunner.Chr(34), StringTable.Decode(32127), 1, -1, 1);
											propertyValue = propertyValue.Replace(StringTable.Decode(172967), "");
											if (propertyValue == StringTable.Decode(172970) || propertyValue == StringTable.Decode(173013) || propertyValue == StringTable.Decode(173056) || propertyValue == StringTable.Decode(173093) || propertyValue == StringTable.Decode(173130) || propertyValue == StringTable.Decode(173175) || propertyValue == StringTable.Decode(173220) || propertyValue == StringTable.Decode(173265) || propertyValue == StringTable.Decode(173310) || propertyValue == StringTable.Decode(173353) || propertyValue == StringTable.Decode(173396) || propertyValue == StringTable.Decode(173439) || propertyValue == StringTable.Decode(173482) || propertyValue == StringTable.Decode(173523) || propertyValue == StringTable.Decode(172970) || propertyValue == StringTable.Decode(173013) || propertyValue == StringTable.Decode(173564) || propertyValue == StringTable.Decode(173056) || propertyValue == StringTable.Decode(173093))
											{
												MaintenanceRunner.MarkPassed(591, true, false);
												score++;
											}
											else
											{
												errors += MaintenanceRunner.FailMessage(591, false, false, -1);
											}
										}
										catch
										{
											errors += MaintenanceRunner.FailMessage(591, false, false, -1);
										}
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(593, false, false, -1);
									}
								}
								catch
								{
								}
							}
						}
						// The fifth field accepts Text or Memo. 594 checks the name, 596 the type
						// and 595 the size.
						if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields.Count >= 5)
						{
							string fieldName;
							if (StringTable.Decode(36425) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(116094);
							}
							else if (StringTable.Decode(1986) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(115917);
							}
							else
							{
								fieldName = "";
							}
							if (FieldExists(tableName, fieldName))
							{
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Name.ToString() == fieldName)
								{
									MaintenanceRunner.MarkPassed(594, true, false);
									score++;
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(594, false, false, -1);
								}
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Type == (short)DataTypeEnum.dbText || Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Type == (short)DataTypeEnum.dbMemo)
								{
									MaintenanceRunner.MarkPassed(596, true, false);
									score++;
									// A Text field needs a length above 15 for 595, while a Memo
									// field passes 595 whatever its Size. A Text field of length
									// 10 therefore fails 595, and a Memo field passes it.
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Size > 15 && Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Type == (short)DataTypeEnum.dbText)
									{
										MaintenanceRunner.MarkPassed(595, true, false);
										score++;
									}
									else if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Type == (short)DataTypeEnum.dbMemo)
									{
										MaintenanceRunner.MarkPassed(595, true, false);
										score++;
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(595, false, false, -1);
									}
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(596, false, false, -1);
								}
							}
							else
							{
								try
								{
									// The fallback for index 4 repeats the Text or Memo rules on
									// the fifth position.
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[4].Type == (short)DataTypeEnum.dbText || Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[4].Type == (short)DataTypeEnum.dbMemo)
									{
										MaintenanceRunner.MarkPassed(596, true, false);
										score++;
										if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[4].Size > 15 && Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[4].Type == (short)DataTypeEnum.dbText)
										{
											MaintenanceRunner.MarkPassed(595, true, false);
											score++;
										}
										else if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[4].Type == (short)DataTypeEnum.dbMemo)
										{
											MaintenanceRunner.MarkPassed(595, true, false);
											score++;
										}
										else
										{
											errors += MaintenanceRunner.FailMessage(595, false, false, -1);
										}
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(596, false, false, -1);
									}
								}
								catch
								{
								}
							}
						}
						// The sixth field mirrors the second, with 597 for the name, 599 for Text
						// and 598 for a length above 15.
						if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields.Count >= 6)
						{
							string fieldName;
							if (StringTable.Decode(36425) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(116109);
							}
							else if (StringTable.Decode(1986) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(115936);
							}
							else
							{
								fieldName = "";
							}
							if (FieldExists(tableName, fieldName))
							{
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Name.ToString() == fieldName)
								{
									MaintenanceRunner.MarkPassed(597, true, false);
									score++;
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(597, false, false, -1);
								}
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Type == (short)DataTypeEnum.dbText)
								{
									MaintenanceRunner.MarkPassed(599, true, false);
									score++;
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Size > 15)
									{
										MaintenanceRunner.MarkPassed(598, true, false);
										score++;
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(598, false, false, -1);
									}
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(599, false, false, -1);
								}
							}
							else
							{
								try
								{
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[5].Type == (short)DataTypeEnum.dbText)
									{
										MaintenanceRunner.MarkPassed(599, true, false);
										score++;
										if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[5].Size > 15)
										{
											MaintenanceRunner.MarkPassed(598, true, false);
											score++;
										}
										else
										{
											errors += MaintenanceRunner.FailMessage(598, false, false, -1);
										}
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(599, false, false, -1);
									}
								}
								catch
								{
								}
							}
						}
						// The seventh field follows the same pattern, with 600 for the name, 602
						// for Text and 601 for a length above 15.
						if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields.Count >= 7)
						{
							string fieldName;
							if (StringTable.Decode(36425) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(173601);
							}
							else if (StringTable.Decode(1986) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(173610);
							}
							else
							{
								fieldName = "";
							}
							if (FieldExists(tableName, fieldName))
							{
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Name.ToString() == fieldName)
								{
									MaintenanceRunner.MarkPassed(600, true, false);
									score++;
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(600, false, false, -1);
								}
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Type == (short)DataTypeEnum.dbText)
								{
									MaintenanceRunner.MarkPassed(602, true, false);
									score++;
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Size > 15)
									{
										MaintenanceRunner.MarkPassed(601, true, false);
										score++;
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(601, false, false, -1);
									}
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(602, false, false, -1);
								}
							}
							else
							{
								try
								{
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[6].Type == (short)DataTypeEnum.dbText)
									{
										MaintenanceRunner.MarkPassed(602, true, false);
										score++;
										if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[6].Size > 15)
										{
											MaintenanceRunner.MarkPassed(601, true, false);
											score++;
										}
										else
										{
											errors += MaintenanceRunner.FailMessage(601, false, false, -1);
										}
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(602, false, false, -1);
									}
								}
								catch
								{
								}
							}
						}
						// The eighth field is accepted under any of three names, 100138, 173625 or
						// 100143. The name-based path runs when any one of them exists.
						if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields.Count >= 8)
						{
							if (FieldExists(tableName, StringTable.Decode(100138)) || FieldExists(tableName, StringTable.Decode(173625)) || FieldExists(tableName, StringTable.Decode(100143)))
							{
								// These assignments run in sequence, so a later name overrides an
								// earlier one. When several exist, 100143 wins, then 173625, then
								// 100138.
								if (FieldExists(tableName, StringTable.Decode(100138)))
								{
									codeField = StringTable.Decode(100138);
								}
								if (FieldExists(tableName, StringTable.Decode(173625)))
								{
									codeField = StringTable.Decode(173625);
								}
								if (FieldExists(tableName, StringTable.Decode(100143)))
								{
									codeField = StringTable.Decode(100143);
								}
								// codeField always holds one of the three names, so 603 compares
								// the field's stored Name with all three.
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[codeField].Name.ToString() == StringTable.Decode(100138) || Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[codeField].Name.ToString() == StringTable.Decode(173625) || Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[codeField].Name.ToString() == StringTable.Decode(100143))
								{
									MaintenanceRunner.MarkPassed(603, true, false);
									score++;
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(603, false, false, -1);
								}
								// The eighth field must be Text for 607, and its size is then
								// checked against 5 or more for 604. A Size of 5 passes.
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[codeField].Type == (short)DataTypeEnum.dbText)
								{
									MaintenanceRunner.MarkPassed(607, true, false);
									score++;
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[codeField].Size >= 5)
									{
										MaintenanceRunner.MarkPassed(604, true, false);
										score++;
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(604, false, false, -1);
									}
									// propertyValue is cleared before the read, so the comparison
									// never sees the fourth field's leftover value.
									propertyValue = "";
									try
									{
										propertyValue = MaintenanceRunner.Replace(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[codeField].Properties[StringTable.Decode(47868)].Value.ToString(), MaintenanceRunner.Chr(34), StringTable.Decode(32127), 1, -1, 1);
										propertyValue = propertyValue.Replace(StringTable.Decode(172967), "");
										// 605 has its own list of accepted values, compared
										// ordinally after the same quote replacement and the
										// removal of the 172967 string.
										if (propertyValue == StringTable.Decode(173630) || propertyValue == StringTable.Decode(173651) || propertyValue == StringTable.Decode(173672) || propertyValue == StringTable.Decode(173687) || propertyValue == StringTable.Decode(173702) || propertyValue == StringTable.Decode(173725) || propertyValue == StringTable.Decode(173630) || propertyValue == StringTable.Decode(173725) || propertyValue == StringTable.Decode(173748) || propertyValue == StringTable.Decode(173702) || propertyValue == StringTable.Decode(173771) || propertyValue == StringTable.Decode(173630) || propertyValue == StringTable.Decode(173651))
										{
											MaintenanceRunner.MarkPassed(605, true, false);
											score++;
										}
										else
										{
											errors += MaintenanceRunner.FailMessage(605, false, false, -1);
										}
									}
									catch
									{
										errors += MaintenanceRunner.FailMessage(605, false, false, -1);
									}
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(607, false, false, -1);
								}
							}
							else
							{
								try
								{
									// The fallback for index 7 repeats the Text, size and property
									// rules on the eighth position.
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[7].Type == (short)DataTypeEnum.dbText)
									{
										MaintenanceRunner.MarkPassed(607, true, false);
										score++;
										if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[7].Size >= 5)
										{
											MaintenanceRunner.MarkPassed(604, true, false);
											score++;
										}
										else
										{
											errors += MaintenanceRunner.FailMessage(604, false, false, -1);
										}
										propertyValue = "";
										try
										{
											propertyValue = MaintenanceRunner.Replace(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[7].Properties[StringTable.Decode(47868)].Value.ToString(), MaintenanceRunner.Chr(34), StringTable.Decode(32127), 1, -1, 1);
											propertyValue = propertyValue.Replace(StringTable.Decode(172967), "");
											if (propertyValue == StringTable.Decode(173630) || propertyValue == StringTable.Decode(173651) || propertyValue == StringTable.Decode(173672) || propertyValue == StringTable.Decode(173687) || propertyValue == StringTable.Decode(173702) || propertyValue == StringTable.Decode(173725) || propertyValue == StringTable.Decode(173630) || propertyValue == StringTable.Decode(173725) || propertyValue == StringTable.Decode(173748) || propertyValue == StringTable.Decode(173702) || propertyValue == StringTable.Decode(173771) || propertyValue == StringTable.Decode(173630) || propertyValue == StringTable.Decode(173651))
											{
												MaintenanceRunner.MarkPassed(605, true, false);
												score++;
											}
											else
											{
												errors += MaintenanceRunner.FailMessage(605, false, false, -1);
											}
										}
										catch
										{
											errors += MaintenanceRunner.FailMessage(605, false, false, -1);
										}
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(607, false, false, -1);
									}
								}
								catch
								{
								}
							}
						}
						// The ninth field records 608 for the name and 613 for the type, which
						// must be Text or Long Integer. It records 609 for the size and then
						// checks the field's lookup definition for 610 and 611.
						if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields.Count >= 9)
						{
							string fieldName;
							if (StringTable.Decode(36425) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(71093);
							}
							else if (StringTable.Decode(1986) == StateHolder.AccessVersion)
							{
								fieldName = StringTable.Decode(70965);
							}
							else
							{
								fieldName = "";
							}
							if (FieldExists(tableName, fieldName))
							{
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Name.ToString() == fieldName)
								{
									MaintenanceRunner.MarkPassed(608, true, false);
									score++;
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(608, false, false, -1);
								}
								if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Type == (short)DataTypeEnum.dbText || Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Type == (short)DataTypeEnum.dbLong)
								{
									MaintenanceRunner.MarkPassed(613, true, false);
									score++;
									// DAO reports a Size of 4 for a Long Integer field, so a Long
									// field always meets this bound. A Text field needs a length
									// of at least 4.
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Size >= 4)
									{
										MaintenanceRunner.MarkPassed(609, true, false);
										score++;
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(609, false, false, -1);
									}
									// marker is reused here as a flag after serving as the
									// table-search counter and best score. Resetting it matters: a
									// leftover nonzero value would suppress the 611 failure
									// message further down. It becomes 1 only when the two-part route
									// earns 610.
									marker = 0;
									try
									{
										// The lookup is judged only when property 44327 is present
										// and non-empty. An empty value skips the split entirely,
										// and 611 is then failed by the check after the field
										// blocks.
										if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(44327)].Value != null && Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(44327)].Value.ToString() != "")
										{
											propertyValue = MaintenanceRunner.Replace(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(44327)].Value.ToString(), MaintenanceRunner.Chr(34), StringTable.Decode(32127), 1, -1, 1);
											// After the quote replacement, the text is split on
											// semicolons. An upper bound of 1 selects the two-part
											// route, 3 the four-part route, and any other count
											// fails 611.
											parts = propertyValue.Split(new char[]
											{
												';'
											});
											if (StringTable.Decode(36425) == StateHolder.AccessVersion)
											{
												if (MaintenanceRunner.UpperBound(parts) == 1)
												{
													// The parts are joined without the separator before
													// comparing. A value of X;Y is compared as XY, so
													// the semicolon's position does not matter, only the
													// joined text.
													if (parts[0] + parts[1] == StringTable.Decode(173794) || parts[0] + parts[1] == StringTable.Decode(173823) || parts[0] + parts[1] == StringTable.Decode(173852))
													{
														// Here 611 is marked but not counted. The point this
														// route can earn is 610, which needs both properties
														// 45178 and 45150 to equal the 16461 string.
														MaintenanceRunner.MarkPassed(611, true, false);
														if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45178)].Value.ToString() == StringTable.Decode(16461) && Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45150)].Value.ToString() == StringTable.Decode(16461))
														{
															MaintenanceRunner.MarkPassed(610, true, false);
															score++;
															marker = 1;
														}
														else
														{
															errors += MaintenanceRunner.FailMessage(610, false, false, -1);
														}
													}
													else
													{
														errors += MaintenanceRunner.FailMessage(611, false, false, -1);
													}
												}
												else if (MaintenanceRunner.UpperBound(parts) == 3)
												{
													// The four-part route picks its comparison by which
													// of the two properties equals the 38012 string. If
													// it is the first, parts 1 and 3 are joined and
													// rowParts[0] is checked. If it is the second, parts
													// 0 and 2 are joined and rowParts[1] is checked. In
													// both cases rowParts must have exactly two items.
													// This route only sets lookupValid; it is scored
													// once further down and never touches 610.
													if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45178)].Value.ToString() == StringTable.Decode(38012))
													{
														if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45150)].Value.ToString() == StringTable.Decode(16461))
														{
															if (parts[1] + parts[3] == StringTable.Decode(173794) || parts[1] + parts[3] == StringTable.Decode(173823) || parts[1] + parts[3] == StringTable.Decode(173852) || parts[1] + parts[3] == StringTable.Decode(173873))
															{
																rowParts = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45120)].Value.ToString().Split(new char[]
																{
																	';'
																});
																if (MaintenanceRunner.UpperBound(rowParts) == 1 && rowParts[0] == StringTable.Decode(16172))
																{
																	lookupValid = true;
																}
															}
														}
													}
													else if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45150)].Value.ToString() == StringTable.Decode(38012))
													{
														if (parts[0] + parts[2] == StringTable.Decode(173794) || parts[0] + parts[2] == StringTable.Decode(173823) || parts[0] + parts[2] == StringTable.Decode(173852) || parts[0] + parts[2] == StringTable.Decode(173873))
														{
															rowParts = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45120)].Value.ToString().Split(new char[]
															{
																';'
															});
															if (MaintenanceRunner.UpperBound(rowParts) == 1 && rowParts[1] == StringTable.Decode(16172))
															{
																lookupValid = true;
															}
														}
													}
												}
												else
												{
													// Any other number of parts, for example one part
													// with no semicolon or three parts, fails 611 for
													// this version.
													errors += MaintenanceRunner.FailMessage(611, false, false, -1);
												}
											}
											else if (StringTable.Decode(1986) == StateHolder.AccessVersion)
											{
												// The other version follows the same routes, with
												// its own accepted joins 173894, 173929 and 173964,
												// and 173991 as a fourth join allowed only on the
												// four-part route.
												if (MaintenanceRunner.UpperBound(parts) == 1)
												{
													if (parts[0] + parts[1] == StringTable.Decode(173894) || parts[0] + parts[1] == StringTable.Decode(173929) || parts[0] + parts[1] == StringTable.Decode(173964))
													{
														MaintenanceRunner.MarkPassed(611, true, false);
														if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45178)].Value.ToString() == StringTable.Decode(16461) && Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45150)].Value.ToString() == StringTable.Decode(16461))
														{
															MaintenanceRunner.MarkPassed(610, true, false);
															score++;
															marker = 1;
														}
														else
														{
															errors += MaintenanceRunner.FailMessage(610, false, false, -1);
														}
													}
													else
													{
														errors += MaintenanceRunner.FailMessage(611, false, false, -1);
													}
												}
												else if (MaintenanceRunner.UpperBound(parts) == 3)
												{
													if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45178)].Value.ToString() == StringTable.Decode(38012))
													{
														if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45150)].Value.ToString() == StringTable.Decode(16461))
														{
															if (parts[1] + parts[3] == StringTable.Decode(173894) || parts[1] + parts[3] == StringTable.Decode(173929) || parts[1] + parts[3] == StringTable.Decode(173964) || parts[1] + parts[3] == StringTable.Decode(173991))
															{
																rowParts = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45120)].Value.ToString().Split(new char[]
																{
																	';'
																});
																if (MaintenanceRunner.UpperBound(rowParts) == 1 && rowParts[0] == StringTable.Decode(16172))
																{
																	lookupValid = true;
																}
															}
														}
													}
													else if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45150)].Value.ToString() == StringTable.Decode(38012))
													{
														if (parts[0] + parts[2] == StringTable.Decode(173894) || parts[0] + parts[2] == StringTable.Decode(173929) || parts[0] + parts[2] == StringTable.Decode(173964) || parts[0] + parts[2] == StringTable.Decode(173991))
														{
															rowParts = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[fieldName].Properties[StringTable.Decode(45120)].Value.ToString().Split(new char[]
															{
																';'
															});
															if (MaintenanceRunner.UpperBound(rowParts) == 1 && rowParts[1] == StringTable.Decode(16172))
															{
																lookupValid = true;
															}
														}
													}
												}
												else
												{
													errors += MaintenanceRunner.FailMessage(611, false, false, -1);
												}
											}
										}
									}
									catch
									{
										// A field without a lookup has no such property, and DAO throws; 611 then
										// fails below.
									}
								}
								else
								{
									errors += MaintenanceRunner.FailMessage(613, false, false, -1);
								}
							}
							else
							{
								// The positional fallback for index 8 has no inner try around the
								// lookup. A missing property jumps to the empty outer catch, which
								// records neither 610 nor 611, leaves marker at 0 and lets 611
								// fail at the shared check.
								try
								{
									if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Type == (short)DataTypeEnum.dbText || Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Type == (short)DataTypeEnum.dbLong)
									{
										MaintenanceRunner.MarkPassed(613, true, false);
										score++;
										if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Size >= 4)
										{
											MaintenanceRunner.MarkPassed(609, true, false);
											score++;
										}
										else
										{
											errors += MaintenanceRunner.FailMessage(609, false, false, -1);
										}
										// The reset has the same purpose as in the name-based
										// path: marker must start at 0 so that only a 610 pass on
										// this field can suppress the 611 message.
										marker = 0;
										if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(44327)].Value != null && Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(44327)].Value.ToString() != "")
										{
											propertyValue = MaintenanceRunner.Replace(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(44327)].Value.ToString(), MaintenanceRunner.Chr(34), StringTable.Decode(32127), 1, -1, 1);
											parts = propertyValue.Split(new char[]
											{
												';'
											});
											if (StringTable.Decode(36425) == StateHolder.AccessVersion)
											{
												if (MaintenanceRunner.UpperBound(parts) == 1)
												{
													if (parts[0] + parts[1] == StringTable.Decode(173794) || parts[0] + parts[1] == StringTable.Decode(173823) || parts[0] + parts[1] == StringTable.Decode(173852))
													{
														MaintenanceRunner.MarkPassed(611, true, false);
														if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45178)].Value.ToString() == StringTable.Decode(16461) && Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45150)].Value.ToString() == StringTable.Decode(16461))
														{
															MaintenanceRunner.MarkPassed(610, true, false);
															score++;
															marker = 1;
														}
														else
														{
															errors += MaintenanceRunner.FailMessage(610, false, false, -1);
														}
													}
													else
													{
														errors += MaintenanceRunner.FailMessage(611, false, false, -1);
													}
												}
												else if (MaintenanceRunner.UpperBound(parts) == 3)
												{
													if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45178)].Value.ToString() == StringTable.Decode(38012))
													{
														if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45150)].Value.ToString() == StringTable.Decode(16461))
														{
															if (parts[1] + parts[3] == StringTable.Decode(173794) || parts[1] + parts[3] == StringTable.Decode(173823) || parts[1] + parts[3] == StringTable.Decode(173852) || parts[1] + parts[3] == StringTable.Decode(173873))
															{
																rowParts = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45120)].Value.ToString().Split(new char[]
																{
																	';'
																});
																if (MaintenanceRunner.UpperBound(rowParts) == 1 && rowParts[0] == StringTable.Decode(16172))
																{
																	lookupValid = true;
																}
															}
														}
													}
													else if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45150)].Value.ToString() == StringTable.Decode(38012))
													{
														if (parts[0] + parts[2] == StringTable.Decode(173794) || parts[0] + parts[2] == StringTable.Decode(173823) || parts[0] + parts[2] == StringTable.Decode(173852) || parts[0] + parts[2] == StringTable.Decode(173873))
														{
															rowParts = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45120)].Value.ToString().Split(new char[]
															{
																';'
															});
															if (MaintenanceRunner.UpperBound(rowParts) == 1 && rowParts[1] == StringTable.Decode(16172))
															{
																lookupValid = true;
															}
														}
													}
												}
												else
												{
													errors += MaintenanceRunner.FailMessage(611, false, false, -1);
												}
											}
											else if (StringTable.Decode(1986) == StateHolder.AccessVersion)
											{
												if (MaintenanceRunner.UpperBound(parts) == 1)
												{
													if (parts[0] + parts[1] == StringTable.Decode(173894) || parts[0] + parts[1] == StringTable.Decode(173929) || parts[0] + parts[1] == StringTable.Decode(173964))
													{
														MaintenanceRunner.MarkPassed(611, true, false);
														if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45178)].Value.ToString() == StringTable.Decode(16461) && Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45150)].Value.ToString() == StringTable.Decode(16461))
														{
															MaintenanceRunner.MarkPassed(610, true, false);
															score++;
															marker = 1;
														}
														else
														{
															errors += MaintenanceRunner.FailMessage(610, false, false, -1);
														}
													}
													else
													{
														errors += MaintenanceRunner.FailMessage(611, false, false, -1);
													}
												}
												else if (MaintenanceRunner.UpperBound(parts) == 3)
												{
													if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45178)].Value.ToString() == StringTable.Decode(38012))
													{
														if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45150)].Value.ToString() == StringTable.Decode(16461))
														{
															if (parts[1] + parts[3] == StringTable.Decode(173894) || parts[1] + parts[3] == StringTable.Decode(173929) || parts[1] + parts[3] == StringTable.Decode(173964) || parts[1] + parts[3] == StringTable.Decode(173991))
															{
																rowParts = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45120)].Value.ToString().Split(new char[]
																{
																	';'
																});
																if (MaintenanceRunner.UpperBound(rowParts) == 1 && rowParts[0] == StringTable.Decode(16172))
																{
																	lookupValid = true;
																}
															}
														}
													}
													else if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45150)].Value.ToString() == StringTable.Decode(38012))
													{
														if (parts[0] + parts[2] == StringTable.Decode(173894) || parts[0] + parts[2] == StringTable.Decode(173929) || parts[0] + parts[2] == StringTable.Decode(173964) || parts[0] + parts[2] == StringTable.Decode(173991))
														{
															rowParts = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[tableName].Fields[8].Properties[StringTable.Decode(45120)].Value.ToString().Split(new char[]
															{
																';'
															});
															if (MaintenanceRunner.UpperBound(rowParts) == 1 && rowParts[1] == StringTable.Decode(16172))
															{
																lookupValid = true;
															}
														}
													}
												}
												else
												{
													errors += MaintenanceRunner.FailMessage(611, false, false, -1);
												}
											}
										}
									}
									else
									{
										errors += MaintenanceRunner.FailMessage(613, false, false, -1);
									}
								}
								catch
								{
								}
							}
						}
						// The four-part route is counted here, once, through lookupValid. A
						// MarkPassed(611) from the two-part route is never counted in score.
						if (lookupValid)
						{
							MaintenanceRunner.MarkPassed(611, true, false);
							score++;
						}
						else if (marker == 0)
						{
							// Reached when neither lookup route set lookupValid and marker is
							// still 0. The two-part route can call MarkPassed(611, true, ...) and still
							// end here if it missed 610, because only 610 sets marker. If the
							// reset above was never reached, marker keeps what the table search
							// left. That is 1 after a single fuzzy candidate, or the best score
							// after several, and either value skips this message.
							errors += MaintenanceRunner.FailMessage(611, false, false, -1);
						}
						// propertyValue is cleared so the row text does not start with a property
						// value left from the field checks.
						propertyValue = "";
						// Row data is read through the project's ADO connection, while every check
						// above used the DAO database. The query is the 151546 text followed
						// directly by tableName.
						recordset = Validation.DynamicCallSites3.Application2.CurrentProject.Connection.Execute(StringTable.Decode(151546) + tableName, out recordsAffected, -1);
						similarity = 0;
						while (!recordset.EOF)
						{
							// Column 0 of each row is skipped. The remaining values are appended
							// with no separator, so "ab" then "c" gives the same text as "a" then
							// "bc".
							index = 1;
							while (index <= recordset.Fields.Count - 1)
							{
								propertyValue += recordset.Fields[index].Value.ToString();
								index++;
							}
							recordset.MoveNext();
						}
						// Every space is removed, so the similarity comparisons below ignore
						// spacing in the data.
						propertyValue = MaintenanceRunner.Replace(propertyValue, MaintenanceRunner.Chr(32), "", 1, -1, 1);
						// Two reference texts are tried. A similarity above 70 to the first passes
						// 615. Otherwise, for version 36425 only, a similarity above 65 to the
						// second passes.
						if (Similarity(propertyValue, StringTable.Decode(174018)) > 70)
						{
							// For each language code, ResetCountOnFail is first set true and
							// cleared only when the first string is found and the second occurs at
							// or after the first one's start. If the first is found at position
							// 10, the second search starts at 10. A language code matching no case
							// leaves the flag unchanged.
							if (Validation.DynamicCallSites3.ConfigConstants.LanguageCode == StringTable.Decode(16461))
							{
								Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = true;
								position = MaintenanceRunner.InStr(1, propertyValue, StringTable.Decode(174690), 1);
								if (position > 0)
								{
									if (MaintenanceRunner.InStr(position, propertyValue, StringTable.Decode(174711), 1) > 0)
									{
										Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = false;
									}
								}
							}
							else if (Validation.DynamicCallSites3.ConfigConstants.LanguageCode == StringTable.Decode(38012))
							{
								Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = true;
								position = MaintenanceRunner.InStr(1, propertyValue, StringTable.Decode(174732), 1);
								if (position > 0)
								{
									if (MaintenanceRunner.InStr(position, propertyValue, StringTable.Decode(174753), 1) > 0)
									{
										Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = false;
									}
								}
							}
							else if (Validation.DynamicCallSites3.ConfigConstants.LanguageCode == StringTable.Decode(37978))
							{
								Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = true;
								position = MaintenanceRunner.InStr(1, propertyValue, StringTable.Decode(174766), 1);
								if (position > 0)
								{
									if (MaintenanceRunner.InStr(position, propertyValue, StringTable.Decode(174777), 1) > 0)
									{
										Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = false;
									}
								}
							}
							else if (Validation.DynamicCallSites3.ConfigConstants.LanguageCode == StringTable.Decode(38577))
							{
								Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = true;
								position = MaintenanceRunner.InStr(1, propertyValue, StringTable.Decode(174788), 1);
								if (position > 0)
								{
									if (MaintenanceRunner.InStr(position, propertyValue, StringTable.Decode(174803), 1) > 0)
									{
										Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = false;
									}
								}
							}
							else if (Validation.DynamicCallSites3.ConfigConstants.LanguageCode == StringTable.Decode(70787))
							{
								// The fifth language uses its own first string but shares 174803
								// with the fourth language as its second string.
								Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = true;
								position = MaintenanceRunner.InStr(1, propertyValue, StringTable.Decode(174826), 1);
								if (position > 0)
								{
									if (MaintenanceRunner.InStr(position, propertyValue, StringTable.Decode(174803), 1) > 0)
									{
										Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = false;
									}
								}
							}
							// 615 is marked and counted whatever the flag ended as. The flag's
							// effect comes later, when it zeroes the count and blocks the
							// full-marks report.
							MaintenanceRunner.MarkPassed(615, true, false);
							score++;
						}
						else if (StringTable.Decode(36425) == StateHolder.AccessVersion && Similarity(propertyValue, StringTable.Decode(174845)) > 65)
						{
							if (Validation.DynamicCallSites3.ConfigConstants.LanguageCode == StringTable.Decode(16461))
							{
								Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = true;
								position = MaintenanceRunner.InStr(1, propertyValue, StringTable.Decode(175165), 1);
								if (position > 0)
								{
									Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = false;
								}
							}
							else if (Validation.DynamicCallSites3.ConfigConstants.LanguageCode == StringTable.Decode(38012))
							{
								Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = true;
								position = MaintenanceRunner.InStr(1, propertyValue, StringTable.Decode(175186), 1);
								if (position > 0)
								{
									Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = false;
								}
							}
							else if (Validation.DynamicCallSites3.ConfigConstants.LanguageCode == StringTable.Decode(37978))
							{
								// For this language both strings are searched from position 1, so
								// they may appear in either order. The flag is cleared only when
								// both are present.
								Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = true;
								position = MaintenanceRunner.InStr(1, propertyValue, StringTable.Decode(175186), 1);
								if (position > 0)
								{
									position = MaintenanceRunner.InStr(1, propertyValue, StringTable.Decode(175207), 1);
									if (position > 0)
									{
										Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = false;
									}
								}
							}
							else if (Validation.DynamicCallSites3.ConfigConstants.LanguageCode == StringTable.Decode(38577))
							{
								// This language needs three strings, each searched from position
								// 1, so all three must appear in any order. This branch has no
								// case for the 70787 language code, which leaves the flag as it
								// was.
								Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = true;
								position = MaintenanceRunner.InStr(1, propertyValue, StringTable.Decode(175186), 1);
								if (position > 0)
								{
									position = MaintenanceRunner.InStr(1, propertyValue, StringTable.Decode(175207), 1);
									if (position > 0)
									{
										position = MaintenanceRunner.InStr(1, propertyValue, StringTable.Decode(175228), 1);
										if (position > 0)
										{
											Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail = false;
										}
									}
								}
							}
							MaintenanceRunner.MarkPassed(615, true, false);
							score++;
						}
						else
						{
							// A failed 615 leaves ResetCountOnFail untouched.
							errors += MaintenanceRunner.FailMessage(615, false, false, -1);
						}
					}
					else
					{
						// With no table found, only the 616 failure is recorded. The field blocks
						// and the row check are all skipped, so the flag is not set during this
						// call.
						errors += MaintenanceRunner.FailMessage(616, false, false, -1);
					}
				}
				else
				{
					// On a project path mismatch no check runs, and errors becomes FinalizeErrors
					// applied to the empty string with the shared flags.
					errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
				}
				// ResetCountOnFail is shared state and is not cleared on entry. When neither data
				// branch ran, a value left from an earlier call still zeroes the count here and
				// blocks the full-marks path below.
				if (Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail)
				{
					score = 0;
				}
				// Office sessions are closed here and again in each reporting branch, so
				// CloseOfficeSessions is called twice on those paths.
				MaintenanceRunner.CloseOfficeSessions();
				// A result is produced only when Kind2 equals the 175247 string or the run is a
				// batch. Otherwise the count and errors are dropped and 0 is returned.
				if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
				{
					// Full marks need an empty error string and a clear flag. The positional
					// fallbacks and empty catches add no text, so checks they skipped do not block
					// this path.
					if (errors == "" && !Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail)
					{
						MaintenanceRunner.CloseOfficeSessions();
						// The counted score is discarded and replaced by MaxScore from the
						// DynamicBinder entry at StateHolder.ResultIndex. For example, 30 counted
						// passes with a MaxScore of 40 report 40.
						score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
						// errors is empty here, so the message is just the score as text. The
						// score is returned only when Report succeeds, and 0 otherwise.
						if (ResultReporter.Report(questionId, score, score.ToString() + errors))
						{
							return score;
						}
						return 0;
					}
					// The partial path returns the counted score, possibly zeroed by the flag,
					// without calling ResultReporter.Report.
					errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
					MaintenanceRunner.CloseOfficeSessions();
					return score;
				}
			}
			// This return is reached when the Access window is not visible, or when the run is
			// neither the 175247 kind nor a batch.
			return 0;
		}
	}
}
