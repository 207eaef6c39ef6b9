/*
 * Builds one answer record for the given task from the current project and the current section,
 * then fills the record's task-name list from a database query. The record replaces whatever
 * DynamicBinder.Entries held before, and StateHolder.ResultIndex is pointed at it. For application
 * type 3 it also parses the project JSON and derives a Tree list from the tasks. Query rows are
 * read by column name through the index map that ExecuteQuery returns.
 */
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
		private bool ExportTaskRows(int taskNumber)
		{
			// Uses the first title of the current section; an out-of-range currentSection or an
			// empty title array throws here, before any record is built.
			string sectionTitle = this.sectionTitles[this.currentSection][0];
			MainWindow.ProjectData project = this.currentProject;
			// The kind of the exercise opened (Open_in_CSAP_Interaction sets it on the first entry)
			// is kept: ProgressCalculator.ProcessEntry dispatches the new record by it.
			int appType = DynamicBinder.Entries != null && DynamicBinder.Entries.Length > 0 ? DynamicBinder.Entries[0].AppType : 0;
			// Any earlier Entries array is discarded, so only one answer record exists after this
			// call, and it is the one being graded.
			DynamicBinder.Entries = new DynamicBinder.Answer[]
			{
				new DynamicBinder.Answer()
			};
			// Index 0 is the only slot in the fresh array, so the result index must point there.
			StateHolder.ResultIndex = 0;
			DynamicBinder.Entries[0].AppType = appType;
			DynamicBinder.Entries[0].TaskNumber = taskNumber;
			DynamicBinder.Entries[0].UserId = project.UserId;
			DynamicBinder.Entries[0].ExamId = project.ExamId;
			DynamicBinder.Entries[0].ExamTitle = project.ExamTitle;
			DynamicBinder.Entries[0].ExamCode = project.ExamCode;
			DynamicBinder.Entries[0].Language = project.Language;
			DynamicBinder.Entries[0].Version = project.Version;
			DynamicBinder.Entries[0].StartTime = project.StartTime;
			DynamicBinder.Entries[0].Duration = project.Duration;
			DynamicBinder.Entries[0].TimeLimit = project.TimeLimit;
			DynamicBinder.Entries[0].Mode = project.Mode;
			DynamicBinder.Entries[0].Level = project.Level;
			DynamicBinder.Entries[0].Category = project.Category;
			DynamicBinder.Entries[0].FilePath = project.FilePath;
			DynamicBinder.Entries[0].FolderPath = project.FolderPath;
			// Readers take the counters by position: correct, wrong, skipped, marked, total.
			DynamicBinder.Entries[0].Counters = new int[]
			{
				project.CorrectCount,
				project.WrongCount,
				project.SkippedCount,
				project.MarkedCount,
				project.TotalCount
			};
			DynamicBinder.Entries[0].ScoreMode = project.ScoreMode;
			DynamicBinder.Entries[0].PassScore = project.PassScore;
			DynamicBinder.Entries[0].AttemptNumber = project.AttemptNumber;
			DynamicBinder.Entries[0].SessionId = project.SessionId;
			// These project settings are stored in the record as integers through Convert.ToInt32.
			DynamicBinder.Entries[0].ShowHints = Convert.ToInt32(project.ShowHints);
			DynamicBinder.Entries[0].ShuffleTasks = Convert.ToInt32(project.ShuffleTasks);
			DynamicBinder.Entries[0].TrainingMode = Convert.ToInt32(project.TrainingMode);
			DynamicBinder.Entries[0].Comment = project.Comment;
			DynamicBinder.Entries[0].IncludeHidden = this.includeHiddenTasks;
			DynamicBinder.Entries[0].ApplicationType = Convert.ToInt32(project.ApplicationType);
			DynamicBinder.Entries[0].ProjectJson = project.ProjectJson;
			// Only type 3 gets Projects and Tree filled; for other types both keep the defaults of
			// a new Answer.
			if (DynamicBinder.Entries[0].ApplicationType == 3)
			{
				DynamicBinder.Entries[0].Projects = new JavaScriptSerializer().Deserialize<List<DynamicBinder.MOS2016_PROJECT>>(DynamicBinder.Entries[0].ProjectJson);
				// Collects every task's Tree text in project order, then task order, each piece
				// followed by the same separator. Two projects with 2 and 1 tasks give three
				// pieces, each ending in the separator.
				string trees = "";
				using (List<DynamicBinder.MOS2016_PROJECT>.Enumerator enumerator = DynamicBinder.Entries[0].Projects.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						using (List<DynamicBinder.MOS2016_TASK>.Enumerator enumerator2 = enumerator.Current.Tasks.GetEnumerator())
						{
							while (enumerator2.MoveNext())
							{
								DynamicBinder.MOS2016_TASK task = enumerator2.Current;
								trees = trees + task.Tree.ToString() + StringTable.Decode(202138);
							}
						}
					}
				}
				string s = BillingService.Encode(trees);
				// Tree is parsed from the joined tree text once it is encoded as JSON.
				DynamicBinder.Entries[0].Tree = new JavaScriptSerializer().Deserialize<List<DynamicBinder.TREE_CHILD_PARENT>>(s);
			}
			DynamicBinder.Entries[0].ResultPath = project.ResultPath;
			DynamicBinder.Entries[0].IsActive = true;
			DynamicBinder.Entries[0].Description = project.Description;
			// Starts empty, so a query with no rows leaves a zero-length array rather than null.
			DynamicBinder.Entries[0].TaskNames = new string[0];
			DataTable dataTable = new DataTable();
			Dictionary<string, Object> dictionary = new Dictionary<string, Object>();
			// The section title is spliced into the query text several times, so the query
			// depends on its exact characters.
			bool conn_opened = QueryRunner.ExecuteQuery(StringTable.Decode(1621800) + sectionTitle + StringTable.Decode(1623863) + sectionTitle + StringTable.Decode(1622086) + sectionTitle + StringTable.Decode(1622211) + sectionTitle + StringTable.Decode(1622377) + taskNumber.ToString() + StringTable.Decode(1622394) + sectionTitle + StringTable.Decode(1623936) + sectionTitle + StringTable.Decode(1622728), ref dataTable, out dictionary, StringTable.Decode(1617550), true, true);
			// An exception in the row loop, such as a missing column key or a failed cast, is
			// swallowed and ends the loop. Names appended before it stay.
			try
			{
				for (int i = 0; i < dataTable.Rows.Count; i++)
				{
					// The dictionary maps a column name to its position in ItemArray, so the
					// lookup does not depend on the column order.
					string text2 = (string)dataTable.Rows[i].ItemArray.GetValue((int)dictionary[StringTable.Decode(1618837)]);
					string taskName = (string)dataTable.Rows[i].ItemArray.GetValue((int)dictionary[StringTable.Decode(1617238)]);
					// The array grows by one per row and the new name goes in the last slot. Three
					// rows give lengths 1, 2 and 3, with names in row order.
					int count = DynamicBinder.Entries[0].TaskNames.Length;
					count++;
					Array.Resize<string>(ref DynamicBinder.Entries[0].TaskNames, count);
					DynamicBinder.Entries[0].TaskNames[count - 1] = taskName;
				}
			}
			catch
			{
			}
			// Returns true whenever execution gets here, whether or not rows were read.
			return true;
		}
    }
}
