/*
 * Saves the active Word document, opens one of two workbooks under the database path in Excel and
 * scores one point if cell B2 of the first sheet passes a text test and the column widths match.
 * It then closes Excel, reports the score and returns 1 only when the report succeeds.
 */
using System;

namespace Validation
{
	public partial class DocumentFormatChecker
	{
		public static int ValidateWorkbook(int taskId)
		{
			int score = 0;
			if (MissingArgs.WordApplication.Documents.Count > 0)
			{
				if (MissingArgs.ActiveDocument != null)
				{
					MissingArgs.ActiveDocument.Save();
					ExcelHost.StartApplication();
					// The single bar evaluates all four flags, and the first workbook is opened if
					// any of them is true.
					if (UseAlternateWorkbookA | HideComments | IncludeNotes | CompactOutput)
					{
						ExcelHost.ActiveWorkbook = ExcelHost.Application2.Workbooks.Open(StateHolder.DatabasePath + StringTable.Decode(1477332));
					}
					else
					{
						ExcelHost.ActiveWorkbook = ExcelHost.Application2.Workbooks.Open(StateHolder.DatabasePath + StringTable.Decode(1477377));
					}
					score = 0;
					if (MaintenanceRunner.StrComp(Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[1].Cells[2, 2].Value), StringTable.Decode(331048), 1) == 0 || MaintenanceRunner.StrComp(Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[1].Cells[2, 2].Value), StringTable.Decode(331080), 1) == 0 || Convert.ToString((object)ExcelHost.ActiveWorkbook.Sheets[1].Cells[2, 2].Value).Contains(StringTable.Decode(421660)))
					{
						// For example, widths 99, 50 and 48 pass, while a column B width of 35
						// passes only when the access version matches.
						if (double.Parse(ExcelHost.ActiveWorkbook.Sheets[1].Columns[1].Width.ToString()) == 99.0 && double.Parse(ExcelHost.ActiveWorkbook.Sheets[1].Columns[3].Width.ToString()) == 48.0 && (double.Parse(ExcelHost.ActiveWorkbook.Sheets[1].Columns[2].Width.ToString()) >= 49.0 && double.Parse(ExcelHost.ActiveWorkbook.Sheets[1].Columns[2].Width.ToString()) <= 51.0 || double.Parse(ExcelHost.ActiveWorkbook.Sheets[1].Columns[2].Width.ToString()) >= 34.0 && double.Parse(ExcelHost.ActiveWorkbook.Sheets[1].Columns[2].Width.ToString()) <= 36.0 && StateHolder.AccessVersion == StringTable.Decode(17179)))
						{
							score++;
						}
					}
					// Passing false closes the workbook without saving changes.
					ExcelHost.ActiveWorkbook.Close(false);
					ExcelHost.ActiveWorkbook = null;
					ExcelHost.Application2.DisplayAlerts = false;
					ExcelHost.Application2.Quit();
					ExcelHost.Application2 = null;
					// The third argument repeats the score: a score of 1 gives "41" and a score of
					// 0 gives "00".
					if (ResultReporter.Report(taskId, score, ((score + score + score + score).ToString() + score.ToString()).ToString().Trim()))
					{
						return 1;
					}
				}
			}
			// Reached when no document is open or the report returns false.
			return 0;
		}
	}
}
