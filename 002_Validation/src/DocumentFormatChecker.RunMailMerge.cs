using System;
using System.IO;
using System.Reflection;
using Word = Microsoft.Office.Interop.Word;
using Access = Microsoft.Office.Interop.Access;

namespace Validation
{
	public partial class DocumentFormatChecker
	{
		/// <summary>
		/// Returns 1 only when the result reporter accepts the outcome; every other path, including
		/// any exception, falls through to the temporary-file cleanup and returns 0.
		/// </summary>
		public static int RunMailMerge(int taskId)
		{
			int functionReturnValue = 0;
			int recordCount = 0;
			int reportedId = 0;
			
			// Nothing is checked unless Word has a document open and a mail merge document is set;
			// otherwise only cleanup runs.
			if (((Word._Application)MissingArgs.WordApplication).Documents.Count > 0 && !ReferenceEquals(MissingArgs.ActiveDocument, null))
			{
				try
				{
					if (StateHolder.AccessVersion == StringTable.Decode(1986))
					{
						// Any one of these four options selects the alternate file set and the
						// fallback count through Access.
						if (UseAlternateWorkbookA || HideComments || IncludeNotes || CompactOutput)
						{
							// The reference file is needed for the text checks; without it the
							// score stays 0.
							bool referenceFileExists = File.Exists(StateHolder.DatabasePath + StringTable.Decode(1459454));
							if (referenceFileExists)
							{
								MissingArgs.ReferenceDocument = ((Word._Application)MissingArgs.WordApplication).Documents.Open(StateHolder.DatabasePath + StringTable.Decode(1459454));
								// The data source path is compared case-insensitively so a
								// difference only in letter case still matches the expected
								// database.
								if (((Word._Document)MissingArgs.ActiveDocument).MailMerge.DataSource.Name.ToLower() == (StateHolder.DatabasePath + StringTable.Decode(1459481)).ToLower())
								{
									recordCount = DynamicCallSites.CountRecords(StringTable.Decode(1459540), StringTable.Decode(118748) + StateHolder.DatabasePath + StringTable.Decode(1459708));
									// A count of 0 is treated as a failed or empty query and
									// retried by opening the database in Access directly and
									// walking the recordset; a real count of 1 skips the retry.
									if (recordCount == 0)
									{
										try
										{
											// Any failure while starting Access, opening the
											// database or reading the recordset is swallowed,
											// leaving the count at 0 so the record check below
											// fails.
											DynamicCallSites3.StartApplication();
											((Access._Application)DynamicCallSites3.Application2).OpenCurrentDatabase(StateHolder.DatabasePath + StringTable.Decode(1459825), false, "");
											object recordsAffected = default(object);
											ADODB.Recordset recordset = default(ADODB.Recordset);
											recordset = ((ADODB._Connection)((Access._Application)DynamicCallSites3.Application2).CurrentProject.Connection).Execute(StringTable.Decode(1459540), out recordsAffected, -1);
											// Records are counted one by one because only a count
											// of exactly 1 passes; zero or several records both
											// fail.
											while (!recordset.EOF)
											{
												// This adds to the 0 left by the first count, so the
												// total is the number of rows the query returned.
												recordCount = recordCount + 1;
												recordset.MoveNext();
											}
											((Access._Application)DynamicCallSites3.Application2).Quit(Access.AcQuitOption.acQuitSaveAll);
										}
										catch
										{
										}
									}
									// Exactly one record must be present before the document text
									// is inspected.
									if (recordCount == 1)
									{
										functionReturnValue = 0;
										// Each search starts one past the previous match, so the
										// three equal markers, the next text, the two following
										// markers and the last text must all appear in this order;
										// for example, matches at 5, 40 and 90 mean the fourth
										// search starts at 91.
										functionReturnValue = MaintenanceRunner.InStr(1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(660954), 1);
										// A result of 0 or less means not found and ends the
										// chain, leaving that value as the score.
										if (functionReturnValue > 0)
										{
											functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(660954), 1);
											if (functionReturnValue > 0)
											{
												functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(660954), 1);
												if (functionReturnValue > 0)
												{
													functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(1459174), 1);
													if (functionReturnValue > 0)
													{
														functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661134), 1);
														if (functionReturnValue > 0)
														{
															functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661134), 1);
															if (functionReturnValue > 0)
															{
																functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(1459195), 1);
																if (functionReturnValue > 0)
																{
																	((Word._Document)MissingArgs.ActiveDocument).Close(true, Missing.Value, Missing.Value);
																	((Word._Document)MissingArgs.ReferenceDocument).Close(true, Missing.Value, Missing.Value);
																	// The reference copy is deleted only after both
																	// documents are closed, since the open document
																	// keeps the file in use.
																	File.Delete(StateHolder.DatabasePath + StringTable.Decode(1459454));
																	// 10 marks a full pass for this branch.
																	functionReturnValue = 10;
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
						else if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1459884)))
						{
							// In this branch there is no Access fallback: a count other than 1
							// from the first query fails at once.
							MissingArgs.ReferenceDocument = ((Word._Application)MissingArgs.WordApplication).Documents.Open(StateHolder.DatabasePath + StringTable.Decode(1459884));
							if (((Word._Document)MissingArgs.ActiveDocument).MailMerge.DataSource.Name.ToLower() == (StateHolder.DatabasePath + StringTable.Decode(324932)).ToLower())
							{
								recordCount = DynamicCallSites.CountRecords(StringTable.Decode(1459540), StringTable.Decode(175842) + StateHolder.DatabasePath + StringTable.Decode(324932));
								if (recordCount == 1)
								{
									functionReturnValue = 0;
									functionReturnValue = MaintenanceRunner.InStr(1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(660954), 1);
									if (functionReturnValue > 0)
									{
										functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(660954), 1);
										if (functionReturnValue > 0)
										{
											functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(660954), 1);
											if (functionReturnValue > 0)
											{
												functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(1459174), 1);
												if (functionReturnValue > 0)
												{
													functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661134), 1);
													if (functionReturnValue > 0)
													{
														functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661134), 1);
														if (functionReturnValue > 0)
														{
															functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(1459195), 1);
															if (functionReturnValue > 0)
															{
																((Word._Document)MissingArgs.ActiveDocument).Close(true, Missing.Value, Missing.Value);
																((Word._Document)MissingArgs.ReferenceDocument).Close(true, Missing.Value, Missing.Value);
																File.Delete(StateHolder.DatabasePath + StringTable.Decode(1459884));
																functionReturnValue = 10;
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
					else if (StateHolder.AccessVersion == StringTable.Decode(17179))
					{
						// Unlike the first version branch, this one has no path when none of the
						// four options are set, so the score stays 0.
						if (UseAlternateWorkbookA || HideComments || IncludeNotes || CompactOutput)
						{
							bool referenceFileExists = File.Exists(StateHolder.DatabasePath + StringTable.Decode(1459909));
							if (referenceFileExists)
							{
								MissingArgs.ReferenceDocument = ((Word._Application)MissingArgs.WordApplication).Documents.Open(StateHolder.DatabasePath + StringTable.Decode(1459909));
								if (((Word._Document)MissingArgs.ActiveDocument).MailMerge.DataSource.Name.ToLower() == (StateHolder.DatabasePath + StringTable.Decode(1459930)).ToLower())
								{
									recordCount = DynamicCallSites.CountRecords(StringTable.Decode(1459985), StringTable.Decode(118748) + StateHolder.DatabasePath + StringTable.Decode(1460159));
									if (recordCount == 0)
									{
										try
										{
											DynamicCallSites3.StartApplication();
											((Access._Application)DynamicCallSites3.Application2).OpenCurrentDatabase(StateHolder.DatabasePath + StringTable.Decode(1459930), false, "");
											object recordsAffected = default(object);
											ADODB.Recordset recordset = default(ADODB.Recordset);
											recordset = ((ADODB._Connection)((Access._Application)DynamicCallSites3.Application2).CurrentProject.Connection).Execute(StringTable.Decode(1459985), out recordsAffected, -1);
											while (!recordset.EOF)
											{
												recordCount = recordCount + 1;
												recordset.MoveNext();
											}
											((Access._Application)DynamicCallSites3.Application2).Quit(Access.AcQuitOption.acQuitSaveAll);
										}
										catch
										{
										}
									}
									if (recordCount == 1)
									{
										functionReturnValue = 0;
										// These checks use the same seven-step ordered search as
										// the first branch, with a different set of field markers.
										functionReturnValue = MaintenanceRunner.InStr(1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661004), 1);
										if (functionReturnValue > 0)
										{
											functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661004), 1);
											if (functionReturnValue > 0)
											{
												functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661004), 1);
												if (functionReturnValue > 0)
												{
													functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(1459314), 1);
													if (functionReturnValue > 0)
													{
														functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661155), 1);
														if (functionReturnValue > 0)
														{
															functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661155), 1);
															if (functionReturnValue > 0)
															{
																functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(1459335), 1);
																if (functionReturnValue > 0)
																{
																	((Word._Document)MissingArgs.ActiveDocument).Close(true, Missing.Value, Missing.Value);
																	((Word._Document)MissingArgs.ReferenceDocument).Close(true, Missing.Value, Missing.Value);
																	File.Delete(StateHolder.DatabasePath + StringTable.Decode(1459909));
																	functionReturnValue = 10;
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
					else if (UseAlternateWorkbookA || HideComments || IncludeNotes || CompactOutput)
					{
						if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1460272)))
						{
							MissingArgs.ReferenceDocument = ((Word._Application)MissingArgs.WordApplication).Documents.Open(StateHolder.DatabasePath + StringTable.Decode(1460272));
							if (((Word._Document)MissingArgs.ActiveDocument).MailMerge.DataSource.Name.ToLower() == (StateHolder.DatabasePath + StringTable.Decode(1459825)).ToLower())
							{
								recordCount = DynamicCallSites.CountRecords(StringTable.Decode(1460295), StringTable.Decode(118748) + StateHolder.DatabasePath + StringTable.Decode(1460461));
								// Same fallback as above: a first count of 0 reopens this database
								// in Access and counts the rows directly.
								if (recordCount == 0)
								{
									try
									{
										DynamicCallSites3.StartApplication();
										((Access._Application)DynamicCallSites3.Application2).OpenCurrentDatabase(StateHolder.DatabasePath + StringTable.Decode(1459825), false, "");
										object recordsAffected = default(object);
										ADODB.Recordset recordset = default(ADODB.Recordset);
										recordset = ((ADODB._Connection)((Access._Application)DynamicCallSites3.Application2).CurrentProject.Connection).Execute(StringTable.Decode(1460295), out recordsAffected, -1);
										while (!recordset.EOF)
										{
											recordCount = recordCount + 1;
											recordset.MoveNext();
										}
										((Access._Application)DynamicCallSites3.Application2).Quit(Access.AcQuitOption.acQuitSaveAll);
									}
									catch
									{
									}
								}
								if (recordCount == 1)
								{
									functionReturnValue = 0;
									functionReturnValue = MaintenanceRunner.InStr(1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661004), 1);
									if (functionReturnValue > 0)
									{
										functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661004), 1);
										if (functionReturnValue > 0)
										{
											functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661004), 1);
											if (functionReturnValue > 0)
											{
												functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(1459314), 1);
												if (functionReturnValue > 0)
												{
													functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661155), 1);
													if (functionReturnValue > 0)
													{
														functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661155), 1);
														if (functionReturnValue > 0)
														{
															functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(1459335), 1);
															if (functionReturnValue > 0)
															{
																((Word._Document)MissingArgs.ActiveDocument).Close(true, Missing.Value, Missing.Value);
																((Word._Document)MissingArgs.ReferenceDocument).Close(true, Missing.Value, Missing.Value);
																// Here the score is set before the delete, so an
																// exception during the delete leaves 10 but skips
																// reporting and returns 0.
																functionReturnValue = 10;
																File.Delete(StateHolder.DatabasePath + StringTable.Decode(1460272));
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
					else if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1460578)))
					{
						MissingArgs.ReferenceDocument = ((Word._Application)MissingArgs.WordApplication).Documents.Open(StateHolder.DatabasePath + StringTable.Decode(1460578));
						// The expected data source differs from the one in the option branch, so
						// the two layouts cannot be mixed.
						if (((Word._Document)MissingArgs.ActiveDocument).MailMerge.DataSource.Name.ToLower() == (StateHolder.DatabasePath + StringTable.Decode(325038)).ToLower())
						{
							recordCount = DynamicCallSites.CountRecords(StringTable.Decode(1460295), StringTable.Decode(175842) + StateHolder.DatabasePath + StringTable.Decode(325038));
							if (recordCount == 1)
							{
								functionReturnValue = 0;
								functionReturnValue = MaintenanceRunner.InStr(1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661004), 1);
								if (functionReturnValue > 0)
								{
									functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661004), 1);
									if (functionReturnValue > 0)
									{
										functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661004), 1);
										if (functionReturnValue > 0)
										{
											functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(1459314), 1);
											if (functionReturnValue > 0)
											{
												functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661155), 1);
												if (functionReturnValue > 0)
												{
													functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(661155), 1);
													if (functionReturnValue > 0)
													{
														functionReturnValue = MaintenanceRunner.InStr(functionReturnValue + 1, ((Word._Document)MissingArgs.ReferenceDocument).Range().Text, StringTable.Decode(1459335), 1);
														if (functionReturnValue > 0)
														{
															((Word._Document)MissingArgs.ActiveDocument).Close(true, Missing.Value, Missing.Value);
															((Word._Document)MissingArgs.ReferenceDocument).Close(true, Missing.Value, Missing.Value);
															File.Delete(StateHolder.DatabasePath + StringTable.Decode(1460578));
															functionReturnValue = 10;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
					// The reporter receives the caller's task id together with the final score.
					reportedId = taskId;
					recordCount = functionReturnValue;
					// The score passed is 10 when every check passed and otherwise whatever the
					// last step left (0 or a non-positive search result); the third argument is
					// that value plus 2 as text, so a pass reports "12".
					if (ResultReporter.Report(reportedId, recordCount, (functionReturnValue + 2).ToString().Trim()))
					{
						// Returning here skips the trailing cleanup, which is safe on a pass only
						// because that branch already deleted its reference file.
						functionReturnValue = 1;
						return functionReturnValue;
					}
				}
				catch
				{
				}
			}
			// Each delete is in its own try so a missing or locked file does not stop the others
			// from being removed.
			try
			{
				File.Delete(StateHolder.DatabasePath + StringTable.Decode(1459884));
			}
			catch
			{
			}
			try
			{
				File.Delete(StateHolder.DatabasePath + StringTable.Decode(1459454));
			}
			catch
			{
			}
			try
			{
				File.Delete(StateHolder.DatabasePath + StringTable.Decode(1460272));
			}
			catch
			{
			}
			try
			{
				File.Delete(StateHolder.DatabasePath + StringTable.Decode(1460578));
			}
			catch
			{
			}
			// Reached on any failed check, an unaccepted report, an exception, or when Word has no
			// open documents or no mail merge document.
			return 0;
		}
	}
}
