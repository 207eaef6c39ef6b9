using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Validation
{
	public partial class MainWindow : Window, IComponentConnector
    {
		/// <summary>
		/// Replaces the shared DynamicBinder.Entries with a single record for taskNumber, built
		/// from currentProject. Always returns true, even when the query fails or no names are
		/// read.
		/// </summary>
		private bool ExportTaskRows(int taskNumber)
		{
			string d = this.sectionTitles[this.currentSection][0];
			MainWindow.ProjectData e = this.currentProject;
			// The kind of the exercise opened (Open_in_CSAP_Interaction sets it on the first entry)
			// is kept: ProgressCalculator.ProcessEntry dispatches the new record by it.
			int appType = DynamicBinder.Entries != null && DynamicBinder.Entries.Length > 0 ? DynamicBinder.Entries[0].AppType : 0;
			// Any earlier Entries array is discarded, so only one answer record exists after this
			// call, and it is the one being graded.
			DynamicBinder.Entries = new DynamicBinder.Answer[]
			{
				new DynamicBinder.Answer()
			};
			StateHolder.ResultIndex = 0;
			DynamicBinder.Entries[0].AppType = appType;
			DynamicBinder.Entries[0].TaskNumber = taskNumber;
			DynamicBinder.Entries[0].UserId = e.UserId;
			DynamicBinder.Entries[0].ExamId = e.ExamId;
			DynamicBinder.Entries[0].ExamTitle = e.ExamTitle;
			DynamicBinder.Entries[0].ExamCode = e.ExamCode;
			DynamicBinder.Entries[0].Language = e.Language;
			DynamicBinder.Entries[0].Version = e.Version;
			DynamicBinder.Entries[0].StartTime = e.StartTime;
			DynamicBinder.Entries[0].Duration = e.Duration;
			DynamicBinder.Entries[0].TimeLimit = e.TimeLimit;
			DynamicBinder.Entries[0].Mode = e.Mode;
			DynamicBinder.Entries[0].Level = e.Level;
			DynamicBinder.Entries[0].Category = e.Category;
			DynamicBinder.Entries[0].FilePath = e.FilePath;
			DynamicBinder.Entries[0].FolderPath = e.FolderPath;
			// Counter order is fixed: correct, wrong, skipped, marked, total; readers index by
			// position.
			DynamicBinder.Entries[0].Counters = new int[]
			{
				e.CorrectCount,
				e.WrongCount,
				e.SkippedCount,
				e.MarkedCount,
				e.TotalCount
			};
			DynamicBinder.Entries[0].ScoreMode = e.ScoreMode;
			DynamicBinder.Entries[0].PassScore = e.PassScore;
			DynamicBinder.Entries[0].AttemptNumber = e.AttemptNumber;
			DynamicBinder.Entries[0].SessionId = e.SessionId;
			DynamicBinder.Entries[0].ShowHints = Convert.ToInt32(e.ShowHints);
			DynamicBinder.Entries[0].ShuffleTasks = Convert.ToInt32(e.ShuffleTasks);
			DynamicBinder.Entries[0].TrainingMode = Convert.ToInt32(e.TrainingMode);
			DynamicBinder.Entries[0].Comment = e.Comment;
			DynamicBinder.Entries[0].IncludeHidden = this.includeHiddenTasks;
			DynamicBinder.Entries[0].ApplicationType = Convert.ToInt32(e.ApplicationType);
			DynamicBinder.Entries[0].ProjectJson = e.ProjectJson;
			// ApplicationType 3 is the project-planning exam, the only type whose ProjectJson
			// holds task trees.
			if (DynamicBinder.Entries[0].ApplicationType == 3)
			{
				// Throws if ProjectJson is not valid JSON; a null task list under any project
				// throws at the inner loop.
				DynamicBinder.Entries[0].Projects = new JavaScriptSerializer().Deserialize<List<DynamicBinder.MOS2016_PROJECT>>(DynamicBinder.Entries[0].ProjectJson);
				string text = "";
				using (List<DynamicBinder.MOS2016_PROJECT>.Enumerator enumerator = DynamicBinder.Entries[0].Projects.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						using (List<DynamicBinder.MOS2016_TASK>.Enumerator enumerator2 = enumerator.Current.Tasks.GetEnumerator())
						{
							while (enumerator2.MoveNext())
							{
								DynamicBinder.MOS2016_TASK task = enumerator2.Current;
								text = text + task.Tree.ToString() + StringTable.Decode(202138);
							}
						}
					}
				}
				string s = BillingService.Encode(text);
				// TreeLinks is parsed from the same ProjectJson as Projects, not from the joined
				// tree text.
				DynamicBinder.Entries[0].Tree = new JavaScriptSerializer().Deserialize<List<DynamicBinder.TREE_CHILD_PARENT>>(DynamicBinder.Entries[0].ProjectJson);
			}
			DynamicBinder.Entries[0].ResultPath = e.ResultPath;
			DynamicBinder.Entries[0].IsActive = true;
			DynamicBinder.Entries[0].Description = e.Description;
			// Starts empty so a failed or empty query leaves TaskNames as a zero-length array, not
			// null.
			DynamicBinder.Entries[0].TaskNames = new string[0];
			DataTable dataTable = new DataTable();
			Dictionary<string, Object> dictionary = new Dictionary<string, Object>();
			// The section title d is spliced into the query text several times, so the query
			// depends on its exact characters.
			bool conn_opened = QueryRunner.ExecuteQuery(StringTable.Decode(1621800) + d + StringTable.Decode(1623863) + d + StringTable.Decode(1622086) + d + StringTable.Decode(1622211) + d + StringTable.Decode(1622377) + taskNumber.ToString() + StringTable.Decode(1622394) + d + StringTable.Decode(1623936) + d + StringTable.Decode(1622728), ref dataTable, out dictionary, StringTable.Decode(1617550), true, true);
			try
			{
				for (int i = 0; i < dataTable.Rows.Count; i++)
				{
					// Columns are found by name through the index map the query returns, not by
					// fixed position.
					string text2 = (string)dataTable.Rows[i].ItemArray.GetValue((int)dictionary[StringTable.Decode(1618837)]);
					string a = (string)dataTable.Rows[i].ItemArray.GetValue((int)dictionary[StringTable.Decode(1617238)]);
					int num = DynamicBinder.Entries[0].TaskNames.Length;
					num++;
					// Grows by one per row; with n rows this copies the array n times.
					Array.Resize<string>(ref DynamicBinder.Entries[0].TaskNames, num);
					DynamicBinder.Entries[0].TaskNames[num - 1] = a;
				}
			}
			catch
			{
			}
			return true;
		}
    }
}
