/*
 * Scores a document by its content and format. It opens a document under StateHolder.BasePath and
 * reads rows 1 through 17 of ScriptHost.Document2. It strips spaces from each row's text and
 * compares the result, ignoring case, with expected strings chosen by StateHolder.AccessVersion. A
 * text match marks a check as passed through MaintenanceRunner.MarkPassed, and a matching format
 * condition adds a point. A wrong format appends a failure message to the error text instead.
 * Afterwards the errors are finalized, a lock zeroes the score, and in one mode or in batch runs
 * the result is either reported through ResultReporter or printed with its errors.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
	internal partial class ScoreCalculator
	{
		/// <summary>
		/// Returns the counted points, the entry's MaxScore after a clean reported run, or 0 when
		/// reporting fails. taskId is used only when the result is reported.
		/// </summary>
		public static int ComputeScore(int taskId)
		{
			int row = 0;
			int score = 0;
			string errors = "";
			ScriptHost.Cell cell = default(ScriptHost.Cell);
			// The document has to be opened and activated before the loop, because every cell
			// below is read from ScriptHost.Document2.
			DynamicCallSites.OpenDocument(string.Concat(StateHolder.BasePath, StringTable.Decode(812350)));
			object item = GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
			bool ready = ActivateDocument(ref ScriptHost.Document2);
			score = 0;
			errors = "";
			string text = "";
			int rowCount = 16;
			row = 1;
			// The loop covers row 1 through rowCount + 1, so with rowCount at 16 it visits 17
			// rows.
			for (; row <= rowCount + 1; row++)
			{
				// If reading or comparing one row throws, the empty catch swallows it and the loop
				// goes on. That row then loses only its own points and messages.
				try
				{
					cell = ScriptHost.GetCell(ScriptHost.Document2, row);
					// The cleaned cell text has its spaces (character 32) removed. Together with
					// the lower-casing in each comparison, a match therefore ignores spacing and
					// case.
					text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(cell.Text, false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
					// The first two version values share this branch. Where their expected text
					// differs, each condition pairs a version with its own string.
					if (StateHolder.AccessVersion == StringTable.Decode(1986) || StateHolder.AccessVersion == StringTable.Decode(36425))
					{
						// Most checks have two ids. The text match alone marks the first id, while
						// the format condition marks the second id and earns the point. A wrong
						// format records a message for the second id only.
						if (text.ToLower() == StringTable.Decode(1125201).ToLower())
						{
							MaintenanceRunner.MarkPassed(4049, true, false);
							if (cell.Format.Kind == 3)
							{
								score++;
								MaintenanceRunner.MarkPassed(4048, true, false);
							}
							else
							{
								errors += MaintenanceRunner.FailMessage(4048, false, false, -1);
							}
						}
						if (text.ToLower() == StringTable.Decode(1127267).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986) || text.ToLower() == StringTable.Decode(1127348).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425))
						{
							MaintenanceRunner.MarkPassed(4051, true, false);
							if (cell.Format.Kind == 1)
							{
								score++;
								MaintenanceRunner.MarkPassed(4050, true, false);
							}
							else
							{
								errors += MaintenanceRunner.FailMessage(4050, false, false, -1);
							}
						}
						// This block also checks for Kind 1, but a wrong format appends messages
						// for both 4050 and 4051, not only 4050.
						if (text.ToLower() == StringTable.Decode(1127421).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986) || text.ToLower() == StringTable.Decode(1127969).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425))
						{
							MaintenanceRunner.MarkPassed(4051, true, false);
							if (cell.Format.Kind == 1)
							{
								score++;
								MaintenanceRunner.MarkPassed(4050, true, false);
							}
							else
							{
								errors += MaintenanceRunner.FailMessage(4050, false, false, -1);
								errors += MaintenanceRunner.FailMessage(4051, false, false, -1);
							}
						}
						if (text.ToLower() == StringTable.Decode(1128477).ToLower())
						{
							MaintenanceRunner.MarkPassed(4053, true, false);
							if (cell.Format.Kind == 3)
							{
								score++;
								MaintenanceRunner.MarkPassed(4052, true, false);
							}
							else
							{
								errors += MaintenanceRunner.FailMessage(4052, false, false, -1);
							}
						}
						if (text.ToLower() == StringTable.Decode(1128546).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986) || text.ToLower() == StringTable.Decode(1128920).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425))
						{
							MaintenanceRunner.MarkPassed(4055, true, false);
							// The size threshold is 1000 in this branch and 1400 in the third
							// version's branch.
							if (cell.Format.Size >= 1000)
							{
								score++;
								MaintenanceRunner.MarkPassed(4054, true, false);
							}
							else
							{
								errors += MaintenanceRunner.FailMessage(4054, false, false, -1);
							}
						}
						// The text match alone earns the point here; no format is checked.
						if (text.ToLower() == StringTable.Decode(1129176).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986) || text.ToLower() == StringTable.Decode(1129261).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425))
						{
							score++;
							MaintenanceRunner.MarkPassed(4056, true, false);
						}
					}
					else if (StateHolder.AccessVersion == StringTable.Decode(17179))
					{
						// The third version value has its own expected strings and thresholds and
						// reuses the same check ids as the branch above.
						if (text.ToLower() == StringTable.Decode(1129344).ToLower())
						{
							MaintenanceRunner.MarkPassed(4049, true, false);
							if (cell.Format.Kind == 3)
							{
								score++;
								MaintenanceRunner.MarkPassed(4048, true, false);
							}
							else
							{
								errors += MaintenanceRunner.FailMessage(4048, false, false, -1);
							}
						}
						// This check matches by prefix rather than by equality, so text that
						// follows the expected start is still accepted. A Kind of 1 adds two
						// points here.
						if (text.StartsWith(StringTable.Decode(1129385)))
						{
							MaintenanceRunner.MarkPassed(4051, true, false);
							if (cell.Format.Kind == 1)
							{
								score++;
								score++;
								MaintenanceRunner.MarkPassed(4050, true, false);
							}
							else
							{
								errors += MaintenanceRunner.FailMessage(4050, false, false, -1);
							}
						}
						if (text.ToLower() == StringTable.Decode(1129537).ToLower())
						{
							MaintenanceRunner.MarkPassed(4053, true, false);
							if (cell.Format.Kind == 3)
							{
								score++;
								MaintenanceRunner.MarkPassed(4052, true, false);
							}
							else
							{
								errors += MaintenanceRunner.FailMessage(4052, false, false, -1);
							}
						}
						if (text.ToLower() == StringTable.Decode(1129743).ToLower())
						{
							MaintenanceRunner.MarkPassed(4055, true, false);
							if (cell.Format.Size >= 1400)
							{
								score++;
								MaintenanceRunner.MarkPassed(4054, true, false);
							}
							else
							{
								errors += MaintenanceRunner.FailMessage(4054, false, false, -1);
							}
						}
						if (text.ToLower() == StringTable.Decode(1130063).ToLower())
						{
							score++;
							MaintenanceRunner.MarkPassed(4056, true, false);
						}
					}
					// The checks from here on run for every version, each pairing a version with
					// its own expected text. A version other than these three matches none of them
					// and scores 0.
					if (text.ToLower() == StringTable.Decode(1130152).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986) || (text.ToLower() == StringTable.Decode(1130203).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425) || text.ToLower() == StringTable.Decode(1130244).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))
					{
						score++;
						MaintenanceRunner.MarkPassed(4057, true, false);
					}
					if (text.ToLower() == StringTable.Decode(1130275).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986) || (text.ToLower() == StringTable.Decode(1130324).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425) || text.ToLower() == StringTable.Decode(1130363).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))
					{
						score++;
						MaintenanceRunner.MarkPassed(4058, true, false);
					}
					if (text.ToLower() == StringTable.Decode(1130422).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986) || (text.ToLower() == StringTable.Decode(1130517).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425) || text.ToLower() == StringTable.Decode(1130606).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))
					{
						score++;
						MaintenanceRunner.MarkPassed(4059, true, false);
					}
					if (text.ToLower() == StringTable.Decode(1130661).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986) || (text.ToLower() == StringTable.Decode(1130710).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425) || text.ToLower() == StringTable.Decode(1130761).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))
					{
						score++;
						MaintenanceRunner.MarkPassed(4060, true, false);
					}
					// Kind must be 2 here, unlike the 3 and 1 required by the earlier checks.
					if (text.ToLower() == StringTable.Decode(1130812).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986) || (text.ToLower() == StringTable.Decode(1131254).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425) || text.ToLower() == StringTable.Decode(1131640).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))
					{
						MaintenanceRunner.MarkPassed(4062, true, false);
						if (cell.Format.Kind == 2)
						{
							score++;
							MaintenanceRunner.MarkPassed(4061, true, false);
						}
						else
						{
							errors += MaintenanceRunner.FailMessage(4061, false, false, -1);
						}
					}
				}
				catch
				{
				}
			}
			errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
			// A set lock discards the whole score, and it also keeps the clean-run path below from
			// reporting.
			if (MissingArgs.Overrides.Locked)
			{
				score = 0;
			}
			// The result is reported or printed only in this mode or in batch runs. Otherwise the
			// counted score is returned without closing sessions or printing.
			if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
			{
				// With no errors, the counted points are replaced by MaxScore of the entry at
				// StateHolder.ResultIndex, so a clean run earns full marks. The report text is the
				// score followed by the empty error text, and a failed report turns the result
				// into 0.
				if (errors == "" && !MissingArgs.Overrides.Locked)
				{
					MaintenanceRunner.CloseOfficeSessions();
					score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
					if (ResultReporter.Report(taskId, score, string.Concat(score.ToString(), errors)))
					{
						return score;
					}
					return 0;
				}
				errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
				// PrintDocument takes two ref arguments, so the same document reference is
				// assigned to two locals. The counted score and error text are printed before the
				// Office sessions are closed.
				object document = ScriptHost.Document2;
				object documentCopy = ScriptHost.Document2;
				MaintenanceRunner.PrintDocument(ref document, ref documentCopy, errors, score, true, true);
				MaintenanceRunner.CloseOfficeSessions();
				return score;
			}
			return score;
		}
	}
}
