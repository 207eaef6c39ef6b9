using System;

namespace Validation {
    internal partial class ScoreCalculator 
	{
		/// <summary>
		/// Scores a document by counting its tables, checking the first table's rows, header
		/// alignment, columns and text, then reading a setting from an extracted package; each
		/// check either marks its id passed or appends its fail message to failures.
		/// </summary>
		public static int RunChecks(int taskId)
		{
			int i  = 0;
			int j  = 0;
			int score = 0;
			string failures  = "";
			object[] openArgs  = null;
			ScriptHost.ApiResult firstTable = default(ScriptHost.ApiResult);
			String extractFolder = StateHolder.OutputFolder + StringTable.Decode(812350);
			// The extract folder is prepared here, before any checks run, so the package
			// extraction further down has a folder to write into.
			MaintenanceRunner.PrepareFolder(extractFolder);
			GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
			ActivateDocument(ref ScriptHost.Document2);
			int tableCount  = 0;
			bool hasSevenColumns  = false;
			bool hasExtraColumns  = false;
			failures = "";
			score = 0;
			// If reading table 0 throws, the error is swallowed, tableCount stays 0 and firstTable
			// keeps its default value.
			try
			{
				firstTable = ScriptHost.GetTableInfo(ScriptHost.Document2, 0);
				tableCount += 1;
			}
			catch
			{
			}
			// Table 1 counts only when it reports at least one column or row, so an empty result
			// at index 1 does not count as a second table.
			try
			{
				ScriptHost.ApiResult secondTable = ScriptHost.GetTableInfo(ScriptHost.Document2, 1);
				if (secondTable.ColumnCount > 0 || secondTable.RowCount > 0)
				{
					tableCount += 1;
				}
			}
			catch
			{
			}
			// With exactly one table, the four table checks run; with several, only id 4367 fails;
			// with none, id 4368 and every table check fail, along with id 4365.
			if (tableCount == 1)
			{
				MaintenanceRunner.MarkPassed(4367, true, true);
				MaintenanceRunner.MarkPassed(4368, true, true);
				if (firstTable.RowCount == 5)
				{
					score++;
					MaintenanceRunner.MarkPassed(4362, true, false);
				}
				else
				{
					failures += MaintenanceRunner.FailMessage(4362, false, false, -1);
				}
				ScriptHost.ApiResponse headerCell = ScriptHost.FindElement(ScriptHost.Document2, 0, StringTable.Decode(323819));
				if (headerCell.Paragraph.Alignment == 3)
				{
					score++;
					MaintenanceRunner.MarkPassed(4364, true, false);
				}
				else
				{
					failures += MaintenanceRunner.FailMessage(4364, false, false, -1);
				}
				String content  = "";
				int cellCount  = 0;
				// Rows run from 1 to RowCount, and columns over character codes 65 to 72, so eight
				// cells are tried per row. A lookup that throws is skipped, so cellCount holds the
				// number of cells that exist in that row; a row whose first seven lookups succeed
				// gives 7.
				for (j = 1; j <= firstTable.RowCount; j++)
				{
					cellCount = 0;
					for (i = 65; i <= 72; i++)
					{
						try
						{
							content = content + ScriptHost.FindElement(ScriptHost.Document2, 0, MaintenanceRunner.Chr(i) + j).Text;
							cellCount += 1;
						}
						catch
						{
						}
					}
					if (cellCount == 7)
					{
						hasSevenColumns = true;
					}
					if (cellCount > 7)
					{
						hasExtraColumns = true;
					}
				}
				// Passes only if at least one row has exactly seven cells and no row has more than
				// seven.
				if (hasSevenColumns && !hasExtraColumns)
				{
					score++;
					MaintenanceRunner.MarkPassed(4363, true, false);
				}
				else
				{
					failures += MaintenanceRunner.FailMessage(4363, false, false, -1);
				}
				// The text of every cell, joined in row order, is cleaned and stripped of
				// character code 32, then compared without case; which expected text applies
				// depends on AccessVersion.
				content = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(content, false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
				if (((((content.ToLower() == StringTable.Decode(1133749).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986)))
				|| ((content.ToLower() == StringTable.Decode(1133923).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425)))
				|| ((content.ToLower() == StringTable.Decode(1134091).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179))))))
				{
					score++;
					MaintenanceRunner.MarkPassed(4366, true, false);
				}
				else
				{
					failures += MaintenanceRunner.FailMessage(4366, false, false, -1);
				}
			}
			else if (tableCount > 1)
			{
				MaintenanceRunner.MarkPassed(4368, true, true);
				failures += MaintenanceRunner.FailMessage(4367, false, false, -1);
			}
			else
			{
				MaintenanceRunner.MarkPassed(4367, true, true);
				failures += MaintenanceRunner.FailMessage(4368, false, false, -1);
				failures += MaintenanceRunner.FailMessage(4362, false, false, -1);
				failures += MaintenanceRunner.FailMessage(4363, false, false, -1);
				failures += MaintenanceRunner.FailMessage(4364, false, false, -1);
				failures += MaintenanceRunner.FailMessage(4365, false, false, -1);
				failures += MaintenanceRunner.FailMessage(4366, false, false, -1);
			}
			// The document is closed and a pause follows before the package is extracted from
			// disk.
			ScriptHost.CloseDocument();
			System.Threading.Thread.Sleep(1500);
			bool settingFound = false;
			if (DynamicCallSites.ExtractPackage(StateHolder.DatabasePath + PathParts.Separator + StringTable.Decode(1062398), extractFolder))
			{
				if (System.IO.File.Exists(extractFolder + StringTable.Decode(812561)))
				{
					System.Xml.XmlDocument settingsXml = new System.Xml.XmlDocument();
					// A null resolver stops Load from fetching external resources such as DTDs.
					settingsXml.XmlResolver = null;
					try
					{
						settingsXml.Load(extractFolder + StringTable.Decode(812561));
						// A match needs an element where one attribute equals the first decoded
						// value and its named attribute equals the second; both loops then stop. A
						// load error, or a missing named attribute, which makes the indexer return
						// null and throw, leaves settingFound false.
						System.Xml.XmlNodeList nodes  = settingsXml.GetElementsByTagName(StringTable.Decode(1134325), StringTable.Decode(1134346));
						i = 0;
						while (i < nodes.Count)
						{
							j = 0;
							while (j < nodes[i].Attributes.Count)
							{
								if (nodes[i].Attributes[j].Value == StringTable.Decode(1134441))
								{
									if (nodes[i].Attributes[StringTable.Decode(1134464)].Value == StringTable.Decode(38012))
									{
										settingFound = true;
										break;
									}
								}
								j += 1;
							}
							if (settingFound)
							{
								break;
							}
							i += 1;
						}
					}
					catch
					{
					}
				}
			}
			if (settingFound)
			{
				score++;
				MaintenanceRunner.MarkPassed(4365, true, false);
			}
			else
			{
				failures += MaintenanceRunner.FailMessage(4365, false, false, -1);
			}
			// A locked override zeroes the score, but the failures already recorded are kept.
			if (MissingArgs.Overrides.Locked)
			{
				score = 0;
			}
			if (((StateHolder.Kind2 == StringTable.Decode(175247))
			|| StateHolder.IsBatch))
			{
				// With no failures and no lock, the score becomes the current entry's MaxScore and
				// is reported; if Report returns false, the method returns 0.
				if (failures == "" && !MissingArgs.Overrides.Locked)
				{
					MaintenanceRunner.CloseOfficeSessions();
					score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
					if (ResultReporter.Report(taskId, score, score.ToString() + failures))
					{
						return score;
					}
					return 0;
				}
				// Otherwise the application is quit and the document reopened, then printed with
				// the finalized failures and the score.
				failures = MaintenanceRunner.FinalizeErrors(failures, ref MaintenanceRunner.SharedFlags);
				ScriptHost.CloseDocument();
				ScriptHost.QuitApplication();
				System.Threading.Thread.Sleep(1000);
				openArgs = new object[0];
				ScriptHost.OpenDocument(ScriptHost.NormalizePath(StateHolder.DatabasePath + PathParts.Separator + StringTable.Decode(1062398)), ScriptHost.Document2, openArgs);
				object documentRef  = ScriptHost.Document2;
				object documentRef2  = ScriptHost.Document2;
				MaintenanceRunner.PrintDocument(ref documentRef, ref documentRef2, failures, score, true, true);
				MaintenanceRunner.CloseOfficeSessions();
				return score;
			}
			// Outside the batch or matching-kind path, the score is returned without reporting or
			// printing.
			return score;
		}
    }
}
