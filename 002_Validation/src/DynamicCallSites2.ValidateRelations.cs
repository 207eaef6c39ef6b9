/*
 * Scores one relationship in the first database of the first workspace held by
 * DynamicCallSites3.Application2, taking the expected table and field names from StringTable
 * according to StateHolder.AccessVersion. A chain of nested checks looks at the relation's table
 * pair, its single join field and its Attributes value. The score rises from 0 to 1 only when
 * every check passes. The score and the matched foreign field name are then passed to
 * ResultReporter.Report under the caller's taskId, and the method returns 1 or 0 from that call.
 * Nothing is reported when Application2 is null.
 */
namespace Validation 
{
	partial class DynamicCallSites2
	{
		/// <summary>
		/// Returns 1 only when ResultReporter.Report returns true, otherwise 0; taskId is used only
		/// for that report. The score can never exceed 1, because at most one innermost branch runs
		/// per call.
		/// </summary>
		public static int ValidateRelations(int taskId)
		{
			// Stays empty unless a relation passes both field-name checks. It is assigned before
			// the Attributes test, so a relation with the right field but a different Attributes
			// value still reports the name, with a score of 0.
			string foreignName = "";
			int score = 0;
			// Without an application object no relation can be read, so the method returns 0 at
			// the bottom without calling Report.
			if (DynamicCallSites3.Application2 != null)
			{
				// Each version branch compares against its own decoded table and field names;
				// otherwise the three branches have the same structure. If AccessVersion matches
				// none of them, score stays 0 and foreignName keeps its initial value, but Report
				// is still called below.
				if (StateHolder.AccessVersion == StringTable.Decode(1986))
				{
					// With exactly one relation, index 0 is checked; with exactly three, only
					// index 2 is checked. Any other count, including zero, skips every check and
					// leaves the score at 0.
					if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations.Count == 1)
					{
						// Because && binds tighter than ||, this reads as (foreign table A and
						// table B) or (foreign table B and table A). The relationship is therefore
						// accepted in either direction.
						if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].ForeignTable.ToString() == StringTable.Decode(48247) && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Table.ToString() == StringTable.Decode(47483) || (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].ForeignTable.ToString() == StringTable.Decode(47483) && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Table.ToString() == StringTable.Decode(48247)))
						{
							// A relation that joins on more than one field fails here, even if its
							// first field would match.
							if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Fields.Count == 1)
							{
								if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Fields[0].Name.ToString() == StringTable.Decode(48207))
								{
									// Name and ForeignName must both equal the same decoded value,
									// so the join has to use a field with one name on both sides.
									if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Fields[0].ForeignName.ToString() == StringTable.Decode(48207))
									{
										foreignName = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Fields[0].ForeignName.ToString();
										// Attributes must equal exactly 3. Any other value keeps
										// the score at 0, although foreignName has already been
										// captured.
										if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Attributes == 3)
										{
											score++;
										}
									}
								}
							}
						}
					}
					else if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations.Count == 3)
					{
						// Applies the same direction-agnostic table test to Relations[2];
						// Relations[0] and Relations[1] are not examined, whatever they contain.
						if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].ForeignTable.ToString() == StringTable.Decode(48247) && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Table.ToString() == StringTable.Decode(47483) || (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].ForeignTable.ToString() == StringTable.Decode(47483) && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Table.ToString() == StringTable.Decode(48247)))
						{
							if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Fields.Count == 1)
							{
								if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Fields[0].Name.ToString() == StringTable.Decode(48207))
								{
									if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Fields[0].ForeignName.ToString() == StringTable.Decode(48207))
									{
										// Captured before the Attributes test, as in the
										// single-relation path, so a near match still contributes
										// its field name to the report.
										foreignName = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Fields[0].ForeignName.ToString();
										if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Attributes == 3)
										{
											score++;
										}
									}
								}
							}
						}
					}
				}
				else if (StateHolder.AccessVersion == StringTable.Decode(36425))
				{
					// Second version: same checks as the first branch, with its own set of decoded
					// table and field names.
					if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations.Count == 1)
					{
						if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].ForeignTable.ToString() == StringTable.Decode(48272) && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Table.ToString() == StringTable.Decode(47443) || (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].ForeignTable.ToString() == StringTable.Decode(47443) && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Table.ToString() == StringTable.Decode(48272)))
						{
							if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Fields.Count == 1)
							{
								if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Fields[0].Name.ToString() == StringTable.Decode(48187))
								{
									if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Fields[0].ForeignName.ToString() == StringTable.Decode(48187))
									{
										foreignName = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Fields[0].ForeignName.ToString();
										if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Attributes == 3)
										{
											score++;
										}
									}
								}
							}
						}
					}
					else if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations.Count == 3)
					{
						// Again only the relation at index 2 is compared when exactly three
						// relations exist.
						if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].ForeignTable.ToString() == StringTable.Decode(48272) && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Table.ToString() == StringTable.Decode(47443) || (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].ForeignTable.ToString() == StringTable.Decode(47443) && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Table.ToString() == StringTable.Decode(48272)))
						{
							if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Fields.Count == 1)
							{
								if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Fields[0].Name.ToString() == StringTable.Decode(48187))
								{
									if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Fields[0].ForeignName.ToString() == StringTable.Decode(48187))
									{
										foreignName = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Fields[0].ForeignName.ToString();
										if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Attributes == 3)
										{
											score++;
										}
									}
								}
							}
						}
					}
				}
				else if (StateHolder.AccessVersion == StringTable.Decode(17179))
				{
					// Third version, again with its own decoded names; if AccessVersion matched an
					// earlier branch, this one is never reached.
					if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations.Count == 1)
					{
						if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].ForeignTable.ToString() == StringTable.Decode(48299) && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Table.ToString() == StringTable.Decode(47519) || (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].ForeignTable.ToString() == StringTable.Decode(47519) && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Table.ToString() == StringTable.Decode(48299)))
						{
							if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Fields.Count == 1)
							{
								if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Fields[0].Name.ToString() == StringTable.Decode(48231))
								{
									if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Fields[0].ForeignName.ToString() == StringTable.Decode(48231))
									{
										foreignName = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Fields[0].ForeignName.ToString();
										if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[0].Attributes == 3)
										{
											score++;
										}
									}
								}
							}
						}
					}
					else if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations.Count == 3)
					{
						// Same two-direction table test on Relations[2], using this version's
						// names.
						if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].ForeignTable.ToString() == StringTable.Decode(48299) && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Table.ToString() == StringTable.Decode(47519) || (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].ForeignTable.ToString() == StringTable.Decode(47519) && DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Table.ToString() == StringTable.Decode(48299)))
						{
							if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Fields.Count == 1)
							{
								if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Fields[0].Name.ToString() == StringTable.Decode(48231))
								{
									if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Fields[0].ForeignName.ToString() == StringTable.Decode(48231))
									{
										foreignName = DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Fields[0].ForeignName.ToString();
										if (DynamicCallSites3.Application2.DBEngine.Workspaces[0].Databases[0].Relations[2].Attributes == 3)
										{
											score++;
										}
									}
								}
							}
						}
					}
				}
				// The summary string is the score, foreignName three times, then the score again,
				// trimmed. For example, a matching field "N" with the wrong Attributes gives score
				// 0 and "0NNN0", and a full match gives "1NNN1".
				if (ResultReporter.Report(taskId, score, (score.ToString()+foreignName+foreignName+foreignName+score.ToString()).ToString().Trim()))
				{
					// The return value follows Report's result, not the score itself, so a score
					// of 1 can still yield 0.
					return 1;
				}
				else
				{
					return 0;
				}
			}
			else
			{
				// Only reached when Application2 is null; Report is not called on this path.
				return 0;
			}
		}
	}
}
