/*
 * Scores a task by reading properties from two script-host objects and comparing them with decoded
 * expected values, which are chosen by access version. CalculateScore first tests each object by
 * reading one property and turns any exception into a failure flag. It passes those flags to
 * ScoreModeChecks, so an object that could not be read earns no points. ScoreModeChecks also
 * unpacks an archive into the prepared output folder and searches the extracted detail text for a
 * pattern. A locked override sets the result to zero, and in some run kinds a full score is
 * reported before Office sessions are closed.
 */
using System;
using System.IO;
using System.Text;

namespace Validation
{
	internal partial class ScoreCalculator
	{
		public static int CalculateScore(int taskId)
		{
			int score = 0;
			// The extract folder is prepared here, before ScoreModeChecks unpacks the archive into
			// it.
			string extractFolder = StateHolder.OutputFolder + StringTable.Decode(812350);
			MaintenanceRunner.PrepareFolder(extractFolder);
			bool documentFailed = false;
			bool primaryFailed = false;
			// ActivateDocument runs only if the test read of Document2 succeeds, and a failure in
			// either call sets documentFailed.
			try
			{
				GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
				ActivateDocument(ref ScriptHost.Document2);
			}
			catch
			{
				documentFailed = true;
			}
			try
			{
				GetProperty(ScriptHost.Primary, StringTable.Decode(820375));
			}
			catch
			{
				primaryFailed = true;
			}
			// Each known version supplies its own key for the expected value and its own key for
			// the archive pattern. Any other version adds nothing, so the score stays 0.
			if (StateHolder.AccessVersion == StringTable.Decode(36425))
			{
				score += ScoreModeChecks(273188, 1060840, extractFolder, primaryFailed, documentFailed);
			}
			else if (StateHolder.AccessVersion == StringTable.Decode(17179))
			{
				score += ScoreModeChecks(327414, 1061499, extractFolder, primaryFailed, documentFailed);
			}
			else if (StateHolder.AccessVersion == StringTable.Decode(1986))
			{
				score += ScoreModeChecks(273167, 1061588, extractFolder, primaryFailed, documentFailed);
			}
			// Locked overrides every check, so a locked run scores 0 before any reporting.
			if (MissingArgs.Overrides.Locked)
			{
				score = 0;
			}
			if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
			{
				if (score == DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore && !MissingArgs.Overrides.Locked)
				{
					MaintenanceRunner.CloseOfficeSessions();
					// A full score is reported only when the run is not locked. If Report returns
					// false, the caller gets 0 instead of the full score.
					if (!ResultReporter.Report(taskId, 1, "33"))
					{
						return 0;
					}
					return score;
				}
				else
				{
					MaintenanceRunner.CloseOfficeSessions();
				}
				return score;
			}
			return score;
		}

		/// <summary>
		/// Returns up to six points: one for the five-property group, up to three from the
		/// follow-up checks on Primary, and up to two from Document2.
		/// </summary>
		private static int ScoreModeChecks(int expectedCenterKey, int patternKey, string extractFolder, bool primaryFailed, bool documentFailed)
		{
			int score = 0;
			int matches = 0;
			if (!primaryFailed)
			{
				if (GetProperty(ScriptHost.Primary, StringTable.Decode(957839)).ToString() == StringTable.Decode(expectedCenterKey))
				{
					matches++;
				}
				if (GetProperty(ScriptHost.Primary, StringTable.Decode(1060379)).ToString() == StringTable.Decode(359691))
				{
					matches++;
				}
				if (GetProperty(ScriptHost.Primary, StringTable.Decode(1060482)).ToString() == StringTable.Decode(1060585))
				{
					matches++;
				}
				if (GetProperty(ScriptHost.Primary, StringTable.Decode(950829)).ToString() == StringTable.Decode(339799))
				{
					matches++;
				}
				if (GetProperty(ScriptHost.Primary, StringTable.Decode(1060612)).ToString() == "")
				{
					matches++;
				}
				// All five comparisons must match to earn the point, so four out of five earns
				// nothing.
				if (matches == 5)
				{
					score++;
				}
			}
			matches = 0;
			if (!primaryFailed)
			{
				// The remaining checks on Primary, including the archive search, run only when
				// this property parses to 1.
				if (int.Parse(GetProperty(ScriptHost.Primary, StringTable.Decode(990125)).ToString()) == 1)
				{
					score++;
					if (GetProperty(ScriptHost.Primary, StringTable.Decode(985652)).ToString().ToLower() == StringTable.Decode(1060715).ToLower() && !Convert.ToBoolean(GetProperty(ScriptHost.Primary, StringTable.Decode(985865)).ToString()))
					{
						score++;
					}
					string archiveName;
					matches = 0;
					if (ScriptHost.Mode == ScriptHost.HostKind.Ready)
					{
						archiveName = StringTable.Decode(1060774);
					}
					else
					{
						archiveName = StringTable.Decode(812524);
					}
					string archivePath = StateHolder.DatabasePath + archiveName + StringTable.Decode(1060811);
					if (File.Exists(archivePath))
					{
						GetProperty(ScriptHost.Primary, StringTable.Decode(799064));
						GetProperty(ScriptHost.Primary, StringTable.Decode(799157));
						if (DynamicCallSites.ExtractPackage(archivePath, extractFolder))
						{
							string detailPath = extractFolder + StringTable.Decode(986510);
							if (File.Exists(detailPath))
							{
								// Two decoded substrings are removed before the search, so the
								// pattern match ignores them.
								ProcessTextReader.lastDetail = MaintenanceRunner.ReadAllText(detailPath, Encoding.UTF8).Replace(StringTable.Decode(32127), "").Replace(StringTable.Decode(22459), "");
								if (MaintenanceRunner.InStr(1, ProcessTextReader.lastDetail, StringTable.Decode(patternKey), 1) > 0)
								{
									matches = 1;
								}
							}
						}
					}
					if (matches == 1)
					{
						score++;
					}
				}
			}
			// A value of -100 means no verdict and earns nothing, unlike 0, which still earns one
			// point.
			matches = -100;
			if (!documentFailed)
			{
				try
				{
					// If this first condition holds but the inner boolean and text test fails,
					// matches stays -100 and the else-if branch is not tried.
					if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(1060921)).ToString()) == 1 || int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(926821)).ToString()) == 2)
					{
						if (!Convert.ToBoolean(GetProperty(ScriptHost.Document2, StringTable.Decode(1060964)).ToString()) && GetProperty(ScriptHost.Document2, StringTable.Decode(1061102)).ToString().ToLower() == StringTable.Decode(985806).ToLower())
						{
							matches = 1;
						}
					}
					else if (int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(1060921)).ToString()) == 0 || int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(926821)).ToString()) < 2)
					{
						matches = 0;
					}
				}
				catch
				{
					// If reading or parsing the first pair of properties throws, an alternative
					// pair is checked instead. A failure there leaves matches at -100.
					try
					{
						if (!Convert.ToBoolean(GetProperty(ScriptHost.Document2, StringTable.Decode(1061252)).ToString()) && GetProperty(ScriptHost.Document2, StringTable.Decode(1061369)).ToString().ToLower() == StringTable.Decode(985806).ToLower())
						{
							matches = 1;
						}
					}
					catch
					{
					}
				}
				// For example, matches of 1 adds 2 points, matches of 0 adds 1, and -100 adds
				// nothing.
				if (matches == 1)
				{
					score++;
					score++;
				}
				else if (matches == 0)
				{
					score++;
				}
			}
			return score;
		}
	}
}
