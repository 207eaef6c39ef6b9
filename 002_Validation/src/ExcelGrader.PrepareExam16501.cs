/*
 * Prepares exam workbooks for a grading session. It parses three loosely typed arguments, attaches
 * to or starts Excel, and closes any open workbooks belonging to this exam's projects. Then it
 * either rebuilds every project or prepares just the requested one. A project number of zero
 * recreates every project folder from its template, clears all grades and task flags, and opens
 * the first project; any other number resets only that project, when asked or when its folder or
 * file is missing, before opening it. Progress state lives in DynamicBinder.Entries at
 * StateHolder.ResultIndex and is changed in place.
 */
using System;
using System.IO;
using System.Windows;
using System.Diagnostics;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
	internal partial class ExcelGrader
	{
		/// <summary>
		/// Each argument is read through ToString, so none may be null; a value that fails to parse
		/// leaves 0 or false, so an unparsable project number takes the full rebuild path.
		/// </summary>
		public void PrepareExam16501(object sessionValue, object projectValue, object resetValue)
		{
			int sessionNumber = 0;
			int projectNumber = 0;
			bool reset = false;
			int.TryParse(sessionValue.ToString(), out sessionNumber);
			int.TryParse(projectValue.ToString(), out projectNumber);
			bool.TryParse(resetValue.ToString(), out reset);
			// AttachExcel fills both fields by reference; if it leaves excelApplication null, a
			// new COM instance is created from a ProgID, and the true flag makes a failed lookup
			// throw.
			AttachExcel(ref workbooks, ref excelApplication);
			if (excelApplication == null)
			{
				excelApplication = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(276145), true));
			}
			// One pass per project scans every open workbook for a path containing a fixed marker
			// plus that project's 1-based number, closing matches without saving and pausing 300
			// ms; with three projects the passes look for 1, 2 and 3.
			for (int index = 0; index < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; index++)
			{
				if (workbooks != null && workbooks.Count > 0)
				{
					foreach (Workbook workbook in workbooks)
					{
						if (workbook.FullName.Contains(StringTable.Decode(714074) + (index + 1).ToString()))
						{
							workbook.Close(false, Type.Missing, Type.Missing);
							MaintenanceRunner.Wait(300);
						}
					}
				}
			}
			if (projectNumber == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
			{
				// In this branch projectNumber is 0, so each of the four option blocks below runs.
				if (projectNumber == 1 || projectNumber == 0)
				{
					excelApplication.ShowDevTools = false;
				}
				if (projectNumber == 3 || projectNumber == 0)
				{
					excelApplication.ErrorCheckingOptions.EmptyCellReferences = false;
				}
				if (projectNumber == 4 || projectNumber == 0)
				{
					if (File.Exists(StateHolder.OutputFolder + StringTable.Decode(712481)))
					{
						File.Delete(StateHolder.OutputFolder + StringTable.Decode(712481));
					}
				}
				if (projectNumber == 5 || projectNumber == 0)
				{
					if (File.Exists(StateHolder.OutputFolder + StringTable.Decode(712604)))
					{
						File.Delete(StateHolder.OutputFolder + StringTable.Decode(712604));
					}
				}
				// Every project is fully reset: grade and flags cleared, folder deleted and
				// recreated, workbook copied fresh from its template.
				for (int projectIndex = 0; projectIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; projectIndex++)
				{
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Grade = 0;
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].UserAnswer = false;
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Attempted = false;
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Graded = false;
					for (int taskIndex = 0; taskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks.Count; taskIndex++)
					{
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Grade = 0;
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Viewed = false;
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Completed = false;
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Tasks[taskIndex].Review = false;
					}
					// Deletion is retried for at most 4000 ms; a Delete that throws skips the 300
					// ms wait, so retries repeat at once until the folder is gone or the time runs
					// out.
					Stopwatch deleteTimer = new Stopwatch();
					deleteTimer.Start();
					while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + (projectIndex + 1).ToString()) && deleteTimer.ElapsedMilliseconds < 4000L)
					{
						try
						{
							Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + (projectIndex + 1).ToString(), true);
							MaintenanceRunner.Wait(300);
						}
						catch
						{
						}
					}
					deleteTimer.Stop();
					// A folder that survives produces a message built from text 428 and the path,
					// captioned with text 1, but preparation carries on.
					if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + (projectIndex + 1).ToString()))
					{
						MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + (projectIndex + 1).ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
					}
					try
					{
						Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + (projectIndex + 1).ToString());
					}
					catch
					{
					}
					// The workbook path is the project folder, a separator, then either the
					// project's own Filename or a default stem plus the project number, then a
					// fixed suffix.
					string projectFile = StateHolder.DatabasePath + StringTable.Decode(714103) + (projectIndex + 1).ToString() + StringTable.Decode(33990);
					if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Filename != "")
					{
						projectFile += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectIndex].Filename + StringTable.Decode(80728);
					}
					else
					{
						projectFile += StringTable.Decode(36430) + (projectIndex + 1).ToString() + StringTable.Decode(80728);
					}
					// The source name is a fixed prefix plus the 1-based number and suffix; the
					// four false flags are passed on unchanged.
					DynamicBinder.PrepareFile(StringTable.Decode(752072) + (projectIndex + 1).ToString() + StringTable.Decode(80728), projectFile, false, false, false, false);
				}
				try
				{
					// After the rebuild, projectNumber becomes 1, so index 0 is marked attempted
					// and opened; an empty project list throws here and is swallowed by the outer
					// catch.
					projectNumber = 1;
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Attempted = true;
					string firstProjectFile = StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber.ToString() + StringTable.Decode(33990);
					if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename != "")
					{
						firstProjectFile += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + StringTable.Decode(80728);
					}
					else
					{
						firstProjectFile += StringTable.Decode(36430) + projectNumber.ToString() + StringTable.Decode(80728);
					}
					OpenWorkbook(firstProjectFile);
					try
					{
						// Iteration limits of 100 steps and 0.001 change are set after opening,
						// and failures are ignored.
						excelApplication.MaxIterations = 100;
						excelApplication.MaxChange = 0.001;
					}
					catch
					{
					}
				}
				catch
				{
				}
			}
			else
			{
				// Reset is forced when the project folder is missing; projectNumber must lie
				// between 1 and the project count for the index projectNumber - 1 to be valid.
				reset |= !Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber.ToString());
				string projectFile = StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber.ToString() + StringTable.Decode(33990);
				if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename != "")
				{
					projectFile += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + StringTable.Decode(80728);
				}
				else
				{
					projectFile += StringTable.Decode(36430) + projectNumber.ToString() + StringTable.Decode(80728);
				}
				// Example: reset false, folder present, workbook absent gives reset true.
				reset |= !File.Exists(projectFile);
				// Attempted is set whether or not a reset follows, and the reset below leaves it
				// true.
				DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Attempted = true;
				if (reset)
				{
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Graded = false;
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].UserAnswer = false;
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
					for (int taskIndex = 0; taskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks.Count; taskIndex++)
					{
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[taskIndex].Grade = 0;
					}
					for (int taskIndex = 0; taskIndex < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks.Count; taskIndex++)
					{
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[taskIndex].Viewed = false;
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[taskIndex].Completed = false;
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[taskIndex].Review = false;
					}
					Stopwatch deleteTimer = new Stopwatch();
					deleteTimer.Start();
					while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber.ToString()) && deleteTimer.ElapsedMilliseconds < 4000L)
					{
						try
						{
							Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber.ToString(), true);
							MaintenanceRunner.Wait(300);
						}
						catch
						{
						}
					}
					deleteTimer.Stop();
					if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber.ToString()))
					{
						MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber.ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
					}
					try
					{
						Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + projectNumber.ToString());
					}
					catch
					{
					}
				}
				// Project 1 hides developer tools, project 3 turns off empty-cell-reference
				// checking, and projects 4 and 5 each delete a fixed file in the output folder.
				if (reset)
				{
					if (projectNumber == 1 || projectNumber == 0)
					{
						excelApplication.ShowDevTools = false;
					}
					if (projectNumber == 3 || projectNumber == 0)
					{
						excelApplication.ErrorCheckingOptions.EmptyCellReferences = false;
					}
					if (projectNumber == 4 || projectNumber == 0)
					{
						if (File.Exists(StateHolder.OutputFolder + StringTable.Decode(712481)))
						{
							File.Delete(StateHolder.OutputFolder + StringTable.Decode(712481));
						}
					}
					if (projectNumber == 5 || projectNumber == 0)
					{
						if (File.Exists(StateHolder.OutputFolder + StringTable.Decode(712604)))
						{
							File.Delete(StateHolder.OutputFolder + StringTable.Decode(712604));
						}
					}
					// The template is copied only on reset, so an existing workbook keeps the
					// user's work.
					DynamicBinder.PrepareFile(StringTable.Decode(752072) + projectNumber.ToString() + StringTable.Decode(80728), projectFile, false, false, false, false);
				}
				// The workbook is opened in both cases, reset or not.
				OpenWorkbook(projectFile);
				// Only project 2, and only on reset, receives the iteration limits.
				if (reset && (projectNumber == 2 || projectNumber == 0))
				{
					try
					{
						excelApplication.MaxIterations = 100;
						excelApplication.MaxChange = 0.001;
					}
					catch
					{
					}
				}
			}
		}
	}
}
