/*
 * Resets and opens an exam project's Excel workbook, or resets every project when the task
 * argument is zero. It attaches to Excel or starts it, and closes any open workbook whose full
 * name matches a numbered project pattern so that its files can be replaced. Task zero clears the
 * state of every project, rebuilds each project's folder and file, and opens project 1. Any other
 * task rebuilds that one project only when a reset is requested or its folder or file is missing,
 * then opens it. All progress state is the shared project list at StateHolder.ResultIndex, which
 * is changed in place.
 */
using System;
using System.IO;
using System.Windows;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
	internal partial class ExcelGrader
	{
		public void PrepareExam16505(object exerciseId, object task, object resetFlag)
		{
            // Each argument is parsed from its string form. A failed parse leaves zero or false,
            // so a task that cannot be parsed takes the all-projects branch.
            int parsedExerciseId = 0;
			int taskNumber = 0;
			bool reset = false;
			bool exerciseIdValid = int.TryParse(exerciseId.ToString(), out parsedExerciseId);
			bool taskNumberValid = int.TryParse(task.ToString(), out taskNumber);
			bool.TryParse(resetFlag.ToString(), out reset);
			// AttachExcel fills both fields by reference. If the application is still null
			// afterwards, a new instance is created from a ProgID so that later opens have a host.
			this.AttachExcel(ref this.workbooks, ref this.excelApplication);
			if (this.excelApplication == null)
			{
				this.excelApplication = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(276145), true));
			}
			// For project index i, a workbook is closed when its full name contains the pattern
			// followed by i+1, for example 2 when i is 1.
			for (int i = 0; i < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; i++)
			{
				if (this.workbooks != null && this.workbooks.Count > 0)
				{
					foreach (object obj in this.workbooks)
					{
						Microsoft.Office.Interop.Excel.Workbook workbook = (Microsoft.Office.Interop.Excel.Workbook)obj;
						if (workbook.FullName.Contains(StringTable.Decode(714074) + (i + 1).ToString()))
						{
							// The false argument closes without saving, and the short wait gives
							// Excel time to release the file before the folder is deleted.
							workbook.Close(false, Type.Missing, Type.Missing);
							MaintenanceRunner.Wait(300);
						}
					}
				}
			}
			if (taskNumber == 0 && DynamicBinder.Entries[StateHolder.ResultIndex].Projects != null)
			{
				if (taskNumber == 5 || taskNumber == 0)
				{
					// Because taskNumber is zero here, the shared file is prepared once before the
					// per-project loop.
					DynamicBinder.PrepareFile(StringTable.Decode(754886), StateHolder.DatabasePath + StringTable.Decode(754915), false, false, false, false);
				}
				for (int j = 0; j < DynamicBinder.Entries[StateHolder.ResultIndex].Projects.Count; j++)
				{
					// Clears the project's grade and flags, then every task's grade and status
					// flags, so nothing from an earlier attempt remains.
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Grade = 0;
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].UserAnswer = false;
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Attempted = false;
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Graded = false;
					for (int k = 0; k < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Tasks.Count; k++)
					{
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Tasks[k].Grade = 0;
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Tasks[k].Viewed = false;
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Tasks[k].Completed = false;
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Tasks[k].Review = false;
					}
					// Deletion is retried until the folder is gone or 4000 ms have passed.
					// Exceptions are swallowed. A failed delete is retried at once, and a delete
					// that succeeds is followed by a 300 ms wait.
					System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
					stopwatch.Start();
					while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + (j + 1).ToString()) && stopwatch.ElapsedMilliseconds < 4000L)
					{
						try
						{
							Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + (j + 1).ToString(), true);
							MaintenanceRunner.Wait(300);
						}
						catch
						{
						}
					}
					stopwatch.Stop();
					// When the folder survives the timeout, the user sees an error with its path,
					// and the loop still goes on to recreate and refill it.
					if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + (j + 1).ToString()))
					{
						MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + (j + 1).ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
					}
					try
					{
						Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + (j + 1).ToString());
					}
					catch
					{
					}
					// The path is the database path, the folder name, the project number and a
					// separator. It ends with either the project's Filename plus the suffix or,
					// when Filename is empty, a default name plus the project number and the
					// suffix. For example, project 2 with no Filename gets the default name
					// followed by 2.
					string exerciseFilePath = StateHolder.DatabasePath + StringTable.Decode(714103) + (j + 1).ToString() + StringTable.Decode(33990);
					if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Filename != "")
					{
						exerciseFilePath += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[j].Filename + StringTable.Decode(80728);
					}
					else
					{
						exerciseFilePath = exerciseFilePath + StringTable.Decode(36430) + (j + 1).ToString() + StringTable.Decode(80728);
					}
					// The source name joins exerciseId and the project number, and PrepareFile
					// writes that source to the path just built.
					DynamicBinder.PrepareFile(StringTable.Decode(752109) + ((exerciseId != null) ? exerciseId.ToString() : null) + StringTable.Decode(752290) + (j + 1).ToString() + StringTable.Decode(80728), exerciseFilePath, false, false, false, false);
				}
				try
				{
					// After the rebuild, taskNumber is set to 1 so that project 1 is marked
					// attempted and opened. Any exception, such as an empty project list, is
					// swallowed and the method returns.
					taskNumber = 1;
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Attempted = true;
					string firstTaskPath = StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString() + StringTable.Decode(33990);
					if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Filename != "")
					{
						firstTaskPath += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Filename + StringTable.Decode(80728);
					}
					else
					{
						firstTaskPath = firstTaskPath + StringTable.Decode(36430) + taskNumber.ToString() + StringTable.Decode(80728);
					}
					this.OpenWorkbook(firstTaskPath);
					return;
				}
				catch
				{
					return;
				}
			}
			// This is the single-project path. taskNumber must be between 1 and the project count
			// because taskNumber-1 indexes Projects. A missing folder or file forces a reset even
			// when the caller passed false.
			reset |= !Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString());
			string taskFilePath = StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString() + StringTable.Decode(33990);
			if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Filename != "")
			{
				taskFilePath += DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Filename + StringTable.Decode(80728);
			}
			else
			{
				taskFilePath = taskFilePath + StringTable.Decode(36430) + taskNumber.ToString() + StringTable.Decode(80728);
			}
			reset |= !File.Exists(taskFilePath);
			// Attempted is set whether or not a reset happens, so simply opening a project counts
			// as an attempt.
			DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Attempted = true;
			if (reset)
			{
				// The grade and answer flags are cleared, while Attempted stays true from the line
				// above.
				DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].UserAnswer = false;
				DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Grade = 0;
				DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Graded = false;
				for (int k = 0; k < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks.Count; k++)
				{
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[k].Grade = 0;
				}
				for (int k = 0; k < DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks.Count; k++)
				{
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[k].Viewed = false;
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[k].Completed = false;
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[taskNumber - 1].Tasks[k].Review = false;
				}
				System.Diagnostics.Stopwatch stopwatch2 = new System.Diagnostics.Stopwatch();
				stopwatch2.Start();
				// This uses the same bounded retry as the all-projects branch: up to 4000 ms,
				// errors ignored, and a 300 ms wait after each successful delete.
				while (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString()) && stopwatch2.ElapsedMilliseconds < 4000L)
				{
					try
					{
						Directory.Delete(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString(), true);
						MaintenanceRunner.Wait(300);
					}
					catch
					{
					}
				}
				if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString()))
				{
					MessageBox.Show(StateHolder.Texts[428] + StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString(), StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				stopwatch2.Stop();
				try
				{
					Directory.CreateDirectory(StateHolder.DatabasePath + StringTable.Decode(714103) + taskNumber.ToString());
				}
				catch
				{
				}
			}
			if (reset)
			{
				// Project 3 also removes two extra files at the database path, and project 5
				// re-prepares the shared file, before the project's own file is copied in.
				if (taskNumber == 3 || taskNumber == 0)
				{
					if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(754960)))
					{
						File.Delete(StateHolder.DatabasePath + StringTable.Decode(754960));
					}
					if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(755023)))
					{
						File.Delete(StateHolder.DatabasePath + StringTable.Decode(755023));
					}
				}
				if (taskNumber == 5 || taskNumber == 0)
				{
					DynamicBinder.PrepareFile(StringTable.Decode(754886), StateHolder.DatabasePath + StringTable.Decode(754915), false, false, false, false);
				}
				DynamicBinder.PrepareFile(StringTable.Decode(752109) + ((exerciseId != null) ? exerciseId.ToString() : null) + StringTable.Decode(752290) + taskNumber.ToString() + StringTable.Decode(80728), taskFilePath, false, false, false, false);
			}
			try
			{
				// A failure to open is swallowed, so the caller gets no signal that the workbook
				// did not open.
				this.OpenWorkbook(taskFilePath);
			}
			catch
			{
			}
		}
	}
}
