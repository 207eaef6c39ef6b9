using Microsoft.Office.Interop.Access;

namespace Validation
{
	internal partial class DynamicCallSites2
	{
		/// <summary>
		/// Grades one table-design task and returns the points achieved; the returned score is the
		/// best single candidate table, not a sum over tables.
		/// </summary>
		public static int ValidateTables(int taskId)
		{
			ADODB.Recordset d = null;
			string e = "";
			int k = 0;
			int q = 0;
			int s = 0;
			int v = 0;
			string x = "";
			int @as = 0;
			int by = 0;
			string de = "";
			string @do = "";
			string eb = "";
			string ec = "";
			string ed = "";
			int ee = 0;
			int ef = 0;
			int eg = 0;
			int eh = 0;
			bool ei = false;
			object ej = null;
			bool ek = false;
			bool el = false;
			string[] em = null;
			string en = "";
			string eo = "";
			string ep = "";
			// The database file name and the two excluded table names depend on the configured
			// Access version; with an unknown version en holds only the extension added below.
			if (StateHolder.AccessVersion == StringTable.Decode(1986))
			{
				en = StateHolder.DatabasePath + StringTable.Decode(175252);
				eo = StringTable.Decode(141781);
				ep = StringTable.Decode(175510);
			}
			else if (StateHolder.AccessVersion == StringTable.Decode(36425))
			{
				en = StateHolder.DatabasePath + StringTable.Decode(175295);
				eo = StringTable.Decode(141852);
				ep = StringTable.Decode(175527);
			}
			else if (StateHolder.AccessVersion == StringTable.Decode(17179))
			{
				en = StateHolder.DatabasePath + StringTable.Decode(175359);
				eo = StringTable.Decode(175542);
				ep = StringTable.Decode(175398);
			}
			// These modes select a different file suffix than the normal run.
			if (IsCompactMode || IsRepairMode || IsLegacyFormat || IsAuditMode)
			{
				en += StringTable.Decode(115531);
			}
			else
			{
				en += StringTable.Decode(150668);
			}
			// Lowercased so it can be compared with the lowercased path of the open project.
			en = en.ToLower();
			bool fp = OpenDatabase(en);
			MemoryCleaner.Refresh();
			// Grading only runs when Access is visible and the open project is the expected file;
			// otherwise accumulated errors are reported instead.
			if (Validation.DynamicCallSites3.Application2.Visible)
			{
				if (Validation.DynamicCallSites3.Application2.CurrentProject.FullName.ToLower() == en)
				{
					v = 0;
					k = 0;
					s = 0;
					e = "";
					x = "";
					int eq = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs.Count;
					for (k = 0; k < eq; k++)
					{
						// Only tables created on the reference date (all three date parts equal)
						// are candidates; older tables in the database are ignored.
						if ((MaintenanceRunner.GetDay(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].DateCreated.ToString()) == MaintenanceRunner.GetDay(MaintenanceRunner.CurrentDate().ToString())))
						{
							if ((MaintenanceRunner.GetMonth(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].DateCreated.ToString()) == MaintenanceRunner.GetMonth(MaintenanceRunner.CurrentDate().ToString())))
							{
								if ((MaintenanceRunner.GetYear(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].DateCreated.ToString()) == MaintenanceRunner.GetYear(MaintenanceRunner.CurrentDate().ToString())))
								{
									// The two tables named in eo and ep are excluded from grading
									// even when created on the reference date.
									if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Name != eo))
									{
										if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Name != ep))
										{
											// Set once any candidate table is found; if it stays
											// false the whole task scores zero.
											ei = true;
											de = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Name;
											// A candidate table must have three or four fields;
											// other counts only produce the field-count failure
											// below.
											if (((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields.Count == 4) || (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields.Count == 3)))
											{
												MaintenanceRunner.MarkPassed(677, true, true);
												v++;
												int es = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields.Count;
												for (q = 0; q < es; q++)
												{
													// Type 4 fields that lead a primary index become the
													// key field; the first is recorded in @do and added
													// to em so the later checks skip it.
													if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Type == 4))
													{
														if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Indexes.Count > 0))
														{
															int et = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Indexes.Count;
															for (s = 0; s < et; s++)
															{
																if ((Validation.DynamicCallSites.GetIndexFieldName(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Indexes[s], 0) == Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name.ToString()))
																{
																	if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Indexes[s].Primary)
																	{
																		if (!ContainsName(em, Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name.ToString(), true))
																		{
																			@do = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
																			bool ld = AddName(ref em, @do);
																			ek = true;
																			break;
																		}
																	}
																}
															}
															if (ek)
															{
																ee = 1;
															}
														}
													}
													// The remaining type 4 fields fill eb first, then
													// ec; em keeps a name from being assigned twice.
													if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Type == 4))
													{
														if (!ContainsName(em, Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name, true))
														{
															if (eb == "")
															{
																eb = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
																bool ma = AddName(ref em, eb);
																ef = 1;
															}
														}
													}
													if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Type == 4))
													{
														if (!ContainsName(em, Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name, true))
														{
															if (eb != "")
															{
																ec = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
																bool nc = AddName(ref em, ec);
																eg = 1;
															}
														}
													}
													if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Type == 8))
													{
														if (!ContainsName(em, Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name, true))
														{
															ed = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
															eh = 1;
															AddName(ref em, ed);
														}
													}
													// Fallback so the failure messages below can name
													// the field at positions 1 to 3 even when its type
													// did not match.
													if ((q == 1))
													{
														if (eb == "")
														{
															eb = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
														}
													}
													if ((q == 2))
													{
														if (ec == "")
														{
															ec = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
														}
													}
													if ((q == 3))
													{
														if (ed == "")
														{
															ed = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields[q].Name;
														}
													}
												}
												if ((ee == 1))
												{
													v++;
												}
												else
												{
													MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), @do);
													MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), de);
													el = true;
													e += MaintenanceRunner.FailMessage(670, true, false, -1);
												}
												if ((ef == 1))
												{
													v++;
												}
												else
												{
													MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), eb);
													MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), de);
													el = true;
													e += MaintenanceRunner.FailMessage(670, true, false, -1);
												}
												// A three-field table has no second number field, so
												// that check passes on the field count alone.
												if ((eg == 1) && (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields.Count == 4))
												{
													v++;
												}
												else if ((Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[k].Fields.Count == 3))
												{
													v++;
												}
												else
												{
													MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), ec);
													MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), de);
													el = true;
													e += MaintenanceRunner.FailMessage(670, true, false, -1);
												}
												if ((eh == 1))
												{
													v++;
												}
												else
												{
													MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), ed);
													MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), de);
													el = true;
													e += MaintenanceRunner.FailMessage(670, true, false, -1);
												}
												// From here the table is addressed by its name in de
												// rather than by index k.
												eq = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes.Count;
												for (s = 0; s < eq; s++)
												{
													if ((GetMemberValue(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Fields, StringTable.Decode(93794)).ToString() == StringTable.Decode(16461)))
													{
														if (!((Validation.DynamicCallSites.GetIndexFieldName(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s], 0) == eb) || (Validation.DynamicCallSites.GetIndexFieldName(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s], 0) == @do)))
														{
															continue;
														}
														if (!Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Unique)
														{
															break;
														}
													}
												}
												if (!el)
												{
													MaintenanceRunner.MarkPassed(670, true, true);
												}
												// Marked and scored without a condition, so every
												// candidate table with a valid field count earns
												// this point.
												MaintenanceRunner.MarkPassed(674, true, false);
												v++;
												by = 0;
												es = Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes.Count;
												for (s = 0; s < es; s++)
												{
													if ((GetMemberValue(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Fields, StringTable.Decode(93794)).ToString() == StringTable.Decode(37978)))
													{
														int eu = int.Parse(GetMemberValue(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Fields, StringTable.Decode(93794)).ToString());
														// Walks every field of the index, so a field in
														// several unique indexes counts more than once and
														// can push by past 3.
														for (q = 0; q < eu; q++)
														{
															string tc = Validation.DynamicCallSites.GetIndexFieldName(Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s], q);
															if ((tc == eb))
															{
																if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Unique)
																{
																	by++;
																}
															}
															if ((tc == ec))
															{
																if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Unique)
																{
																	by++;
																}
															}
															if ((tc == ed))
															{
																if (Validation.DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].TableDefs[de].Indexes[s].Unique)
																{
																	by++;
																}
															}
														}
													}
												}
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
												// Reads every row of the candidate table through the
												// project's ADO connection; q is reused as the hit
												// counter.
												d = Validation.DynamicCallSites3.Application2.CurrentProject.Connection.Execute(StringTable.Decode(175470) + de + StringTable.Decode(38086), out ej);
												q = 0;
												while (!d.EOF)
												{
													// Rows are only checked when all three field names
													// are known; otherwise q stays 0 and the record
													// check fails.
													if ((eb != ""))
													{
														if ((ec != ""))
														{
															if ((ed != ""))
															{
																try
																{
																	// Each comparison sits in its own try because
																	// DateTime.Parse throws on a non-date value or a
																	// null field; a throw just means no hit for that
																	// field.
																	if ((d.Fields[eb].Value.ToString() == StringTable.Decode(16461) || (d.Fields[eb].Value.ToString() == StringTable.Decode(38577) || System.DateTime.Parse(d.Fields[eb].Value.ToString()) == System.DateTime.Parse(Validation.DynamicCallSites3.ConfigConstants.CheckYear))))
																	{
																		q++;
																	}
																}
																catch
																{
																}
																try
																{
																	if ((d.Fields[ec].Value.ToString() == StringTable.Decode(16461) || (d.Fields[ec].Value.ToString() == StringTable.Decode(38577) || System.DateTime.Parse(d.Fields[ec].Value.ToString()) == System.DateTime.Parse(Validation.DynamicCallSites3.ConfigConstants.CheckYear))))
																	{
																		q++;
																	}
																}
																catch
																{
																}
																try
																{
																	if ((d.Fields[ed].Value.ToString() == StringTable.Decode(16461) || (d.Fields[ed].Value.ToString() == StringTable.Decode(38577) || System.DateTime.Parse(d.Fields[ed].Value.ToString()) == System.DateTime.Parse(Validation.DynamicCallSites3.ConfigConstants.CheckYear))))
																	{
																		q++;
																	}
																}
																catch
																{
																}
																try
																{
																	if ((d.Fields[eb].Value.ToString() == StringTable.Decode(16461) || (d.Fields[eb].Value.ToString() == StringTable.Decode(38012) || System.DateTime.Parse(d.Fields[eb].Value.ToString()) == System.DateTime.Parse(Validation.DynamicCallSites3.ConfigConstants.CheckDate))))
																	{
																		q++;
																	}
																}
																catch
																{
																}
																try
																{
																	if ((d.Fields[ec].Value.ToString() == StringTable.Decode(16461) || (d.Fields[ec].Value.ToString() == StringTable.Decode(38012) || System.DateTime.Parse(d.Fields[ec].Value.ToString()) == System.DateTime.Parse(Validation.DynamicCallSites3.ConfigConstants.CheckDate))))
																	{
																		q++;
																	}
																}
																catch
																{
																}
																try
																{
																	if ((d.Fields[ed].Value.ToString() == StringTable.Decode(16461) || (d.Fields[ed].Value.ToString() == StringTable.Decode(38012) || System.DateTime.Parse(d.Fields[ed].Value.ToString()) == System.DateTime.Parse(Validation.DynamicCallSites3.ConfigConstants.CheckDate))))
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
													d.MoveNext();
												}
												// Six checks per row (three fields against two sets
												// of expected values), so 6 to 8 hits over all rows
												// count as the sample records being present; fewer
												// or more fails the check.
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
												ek = false;
												ee = 0;
												ef = 0;
												eg = 0;
												eh = 0;
												de = "";
												@do = "";
												eb = "";
												ec = "";
												ed = "";
												// Keeps the score and messages of the best-scoring
												// table so far; with ">=", a later table with an
												// equal score replaces an earlier one.
												if ((v >= @as))
												{
													x = e;
													@as = v;
												}
												// Score and messages restart for the next candidate
												// table; the per-table names and flags above are
												// cleared for the same reason.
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
					// The reported result is the best candidate table's score and messages.
					v = @as;
					e = x;
					if (!ei)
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
					e = MaintenanceRunner.FinalizeErrors(e, ref MaintenanceRunner.SharedFlags);
				}
				MaintenanceRunner.CloseOfficeSessions();
				// Only in this kind of run or batch mode is the result saved; a clean run without
				// reset stores the entry's full points instead of the counted score.
				if ((StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch))
				{
					if ((e == "" && !Validation.DynamicCallSites3.ConfigConstants.ResetCountOnFail))
					{
						v = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
						if (ResultReporter.Report(taskId, v, v.ToString() + e))
						{
							return v;
						}
						// Zero when saving the result fails.
						return 0;
					}
					e = MaintenanceRunner.FinalizeErrors(e, ref MaintenanceRunner.SharedFlags);
					MaintenanceRunner.CloseOfficeSessions();
					return v;
				}
			}
			else
			{
				MaintenanceRunner.CloseOfficeSessions();
				v = 0;
				e = MaintenanceRunner.FinalizeErrors(e, ref MaintenanceRunner.SharedFlags);
				return v;
			}
			return 0;
		}
	}
}
