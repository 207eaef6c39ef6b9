/*
 * Scores a practical Excel task by checking two saved workbooks and adds one point for each
 * requirement met. Each passing check increments a running total and records its numbered finding
 * through Diagnostics2.FindingRecorder. StateHolder.AccessVersion selects the expected file names,
 * sheet names, counts and values for each variant. The first workbook's charts are read through
 * Excel interop. Its saved file is then handed to DynamicCallSites.ExtractPackage and its XML
 * parts are inspected, which requires Excel to be quit first. Excel is then started again for the
 * second workbook's table checks, and the total goes to ResultReporter, which may replace it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Validation
{
	internal partial class WorkbookValidator
	{
		/// <summary>
		/// Returns the number of checks passed for the task at taskIndex, or the stored entry score
		/// when ResultReporter.Report returns true. Every check sits in its own empty catch, so a
		/// COM error or a missing object costs only that point and never stops the later checks.
		/// </summary>
		public static int ScoreWorkbook2(int taskIndex)
		{
			// Running total. It rises by exactly one for each check that passes.
			int score = 0;
			// Builds the working folder from the roaming application-data path plus a decoded
			// suffix. The package step later reads XML parts from paths under this folder.
			string extractFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			extractFolder += StringTable.Decode(339851);
			// The folder is prepared, deleted recursively and created again. This way the package
			// step starts without files left from an earlier run. Errors from the delete and
			// create steps are swallowed, so a locked folder keeps its old content.
			MaintenanceRunner.PrepareFolder(extractFolder);
			try
			{
				Directory.Delete(extractFolder, true);
			}
			catch
			{
			}
			try
			{
				DirectoryInfo directoryInfo = Directory.CreateDirectory(extractFolder);
			}
			catch
			{
			}
			// These locals are shared by many checks. count and position act as tallies and loop
			// cursors that are reset before each use, and value is first reused as the file-name
			// suffix and later as cell text.
			MSXML.DOMDocument xmlDocument = null;
			MSXML.IXMLDOMNode xmlNode = null;
			int i = 0;
			int position = 0;
			int count = 0;
			string value = "";
			Microsoft.Office.Interop.Excel.Worksheet sheet = null;
			// Picks the first workbook's file-name suffix by variant. When no variant matches,
			// value stays empty and the path ends at the decoded separator.
			if (StateHolder.AccessVersion == StringTable.Decode(1986))
			{
				value = StringTable.Decode(260444);
			}
			if (StateHolder.AccessVersion == StringTable.Decode(36425))
			{
				value = StringTable.Decode(367823);
			}
			if (StateHolder.AccessVersion == StringTable.Decode(17179))
			{
				value = StringTable.Decode(367775);
			}
			// Both open workbooks are saved and closed before the file is reopened, so the checks
			// read what is on disk. A failure here, for example when no workbook is open, is
			// ignored.
			try
			{
				ExcelHost.ActiveWorkbook.Save();
				ExcelHost.ActiveWorkbook.Close(Type.Missing, Type.Missing, Type.Missing);
			}
			catch
			{
			}
			try
			{
				ExcelHost.SecondaryWorkbook.Save();
				ExcelHost.SecondaryWorkbook.Close(Type.Missing, Type.Missing, Type.Missing);
			}
			catch
			{
			}
			// All chart and package checks run only when the first workbook opens. OpenWorkbook
			// receives ExcelHost.ActiveWorkbook by ref, and the later code reads that field.
			if (OpenWorkbook(ref ExcelHost.ActiveWorkbook, StateHolder.DatabasePath + StringTable.Decode(80699) + value))
			{
				Microsoft.Office.Interop.Excel.Worksheet chartSheet = null;
				Microsoft.Office.Interop.Excel.Worksheet otherSheet = null;
				try
				{
					// Sorts the worksheets into the chart sheet, matched by a variant-specific
					// name, and one other sheet. otherSheet ends up as the last sheet that does
					// not match. For the third variant neither branch runs, so both stay null and
					// every chart check is skipped.
					foreach (object sheetObject in ExcelHost.ActiveWorkbook.Worksheets)
					{
						Microsoft.Office.Interop.Excel.Worksheet candidate = (Microsoft.Office.Interop.Excel.Worksheet)sheetObject;
						if (StateHolder.AccessVersion == StringTable.Decode(1986))
						{
							if (candidate.Name.Equals(StringTable.Decode(370213)))
							{
								chartSheet = candidate;
							}
							else
							{
								otherSheet = candidate;
							}
						}
						else if (StateHolder.AccessVersion == StringTable.Decode(36425))
						{
							if (candidate.Name.Equals(StringTable.Decode(370260)))
							{
								chartSheet = candidate;
							}
							else
							{
								otherSheet = candidate;
							}
						}
					}
				}
				catch
				{
				}
				// The chart sheet must exist. Without it, the whole chart block and the package
				// step are skipped.
				if (chartSheet != null)
				{
					Microsoft.Office.Interop.Excel.Chart pieChart = null;
					Microsoft.Office.Interop.Excel.Chart columnChart = null;
					try
					{
						// A chart titled with either decoded title becomes the column chart. Any
						// other chart becomes the pie chart, as does a chart whose title read
						// throws. When several charts qualify, the last one seen wins.
						foreach (object shapeObject in chartSheet.Shapes)
						{
							Microsoft.Office.Interop.Excel.Shape shape = (Microsoft.Office.Interop.Excel.Shape)shapeObject;
							if (shape.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
							{
								try
								{
									if (shape.Chart.ChartTitle.Text == StringTable.Decode(370315) || shape.Chart.ChartTitle.Text == StringTable.Decode(370334))
									{
										columnChart = shape.Chart;
									}
									else
									{
										pieChart = shape.Chart;
									}
								}
								catch
								{
									pieChart = shape.Chart;
								}
							}
						}
						try
						{
							// Finding 1 compares the pie chart's first series formula text exactly
							// with a variant-specific expected formula. A null pieChart throws
							// here, and the catch then skips the point.
							string seriesFormula = ((Microsoft.Office.Interop.Excel.Series)pieChart.SeriesCollection(1)).Formula.ToString();
							if (StateHolder.AccessVersion == StringTable.Decode(1986))
							{
								if (seriesFormula == StringTable.Decode(370349))
								{
									score++;
									Diagnostics2.FindingRecorder.Record(taskIndex, 1, true);
								}
							}
							else if (StateHolder.AccessVersion == StringTable.Decode(36425) && seriesFormula == StringTable.Decode(370581))
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 1, true);
							}
						}
						catch
						{
						}
						try
						{
							// Finding 2 requires the pie chart type itself. Other chart-type
							// values, including exploded pie variants, fail this comparison.
							if (pieChart.ChartType == Microsoft.Office.Interop.Excel.XlChartType.xlPie)
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 2, true);
							}
						}
						catch
						{
						}
						try
						{
							if (pieChart != null)
							{
								// Finding 4 is awarded when the pie chart has no title, not when
								// it has one.
								if (!pieChart.HasTitle)
								{
									score++;
									Diagnostics2.FindingRecorder.Record(taskIndex, 4, true);
								}
							}
						}
						catch
						{
						}
						try
						{
							if (StateHolder.AccessVersion == StringTable.Decode(1986))
							{
								// Finding 5 converts chart-area height and width from points to
								// centimetres and allows 0.2 cm either way. For the first variant,
								// a height of 10.15 and a width of 19.9 pass, while a width of
								// 20.25 fails.
								if (Math.Abs(MaintenanceRunner.PointsToCentimeters(pieChart.ChartArea.Height) - 10.0) < 0.2 && Math.Abs(MaintenanceRunner.PointsToCentimeters(pieChart.ChartArea.Width) - 20.0) < 0.2)
								{
									score++;
									Diagnostics2.FindingRecorder.Record(taskIndex, 5, true);
								}
							}
							else if (StateHolder.AccessVersion == StringTable.Decode(36425) && Math.Abs(MaintenanceRunner.PointsToCentimeters(pieChart.ChartArea.Height) - 9.9) < 0.2 && Math.Abs(MaintenanceRunner.PointsToCentimeters(pieChart.ChartArea.Width) - 15.05) < 0.2)
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 5, true);
							}
						}
						catch
						{
						}
						try
						{
							// Finding 6 checks slice explosion point by point over the first
							// series.
							Microsoft.Office.Interop.Excel.Points points = (Microsoft.Office.Interop.Excel.Points)((Microsoft.Office.Interop.Excel.Series)pieChart.SeriesCollection(1)).Points(Type.Missing);
							if (StateHolder.AccessVersion == StringTable.Decode(1986))
							{
								// First variant: there must be 14 points. Points 2 and 10 must
								// have explosion above 1 and every other point must have exactly
								// 0. count only reaches 14 when all 14 points follow the rule, so
								// one stray exploded slice loses the point.
								if (points.Count == 14)
								{
									count = 0;
									position = 1;
									while (position <= points.Count)
									{
										Microsoft.Office.Interop.Excel.Point point = points.Item(position);
										if (position == 2 || position == 10)
										{
											if (point.Explosion > 1)
											{
												count++;
											}
										}
										else if (point.Explosion == 0)
										{
											count++;
										}
										position++;
									}
									if (count == 14)
									{
										score++;
										Diagnostics2.FindingRecorder.Record(taskIndex, 6, true);
									}
								}
							}
							else if (StateHolder.AccessVersion == StringTable.Decode(36425) && points.Count == 13)
							{
								count = 0;
								position = 1;
								while (position <= points.Count)
								{
									Microsoft.Office.Interop.Excel.Point point2 = points.Item(position);
									if (position == 2 || position == 9)
									{
										if (point2.Explosion > 1)
										{
											count++;
										}
									}
									else if (point2.Explosion == 0)
									{
										count++;
									}
									position++;
								}
								if (count == 13)
								{
									score++;
									Diagnostics2.FindingRecorder.Record(taskIndex, 6, true);
								}
							}
						}
						catch
						{
						}
						try
						{
							// Finding 7 accepts a first-slice angle from 255 to 265 degrees, with
							// both ends included. For example, 260 passes and 266 fails.
							if (((Microsoft.Office.Interop.Excel.ChartGroup)pieChart.ChartGroups(1)).FirstSliceAngle >= 255 && ((Microsoft.Office.Interop.Excel.ChartGroup)pieChart.ChartGroups(1)).FirstSliceAngle <= 265)
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
							}
						}
						catch
						{
						}
						try
						{
							// Findings 8, 9 and 10 all need a legend. They check its position, its
							// fill back colour and its font size and colour against fixed values.
							// Each test is separate, so a legend can earn any subset of these
							// points.
							if (pieChart.HasLegend && (int)pieChart.Legend.Position == -4131)
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 8, true);
							}
						}
						catch
						{
						}
						try
						{
							if (pieChart.HasLegend && pieChart.Legend.Format.Fill.BackColor.RGB == 16777215)
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 9, true);
							}
						}
						catch
						{
						}
						try
						{
							if (pieChart.HasLegend && pieChart.Legend.Format.TextFrame2.TextRange.Font.Size == 10.0 && pieChart.HasLegend && (int)pieChart.Legend.Font.Color == 6299648)
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 10, true);
							}
						}
						catch
						{
						}
						try
						{
							// Finding 11 requires the column chart to be the clustered-column
							// type. A null columnChart throws, so this check and the next three
							// fail.
							if (columnChart.ChartType == Microsoft.Office.Interop.Excel.XlChartType.xlColumnClustered)
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 11, true);
							}
						}
						catch
						{
						}
						try
						{
							// Finding 12 counts the category names on the column chart's primary
							// category axis. There must be 14 in the first variant and 12 in the
							// second.
							Array categories = (Array)((Microsoft.Office.Interop.Excel.Axis)columnChart.Axes(1, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary)).CategoryNames;
							if (StateHolder.AccessVersion == StringTable.Decode(1986))
							{
								if (categories.Length == 14)
								{
									score++;
									Diagnostics2.FindingRecorder.Record(taskIndex, 12, true);
								}
							}
							else if (StateHolder.AccessVersion == StringTable.Decode(36425) && categories.Length == 12)
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 12, true);
							}
						}
						catch
						{
						}
						try
						{
							Microsoft.Office.Interop.Excel.Axis axis = (Microsoft.Office.Interop.Excel.Axis)columnChart.Axes(1, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary);
							// Finding 13 requires category tick labels at 8 points in a fixed
							// colour. The size and the colour must both match.
							if ((double)axis.TickLabels.Font.Size == 8.0 && (int)axis.TickLabels.Font.Color == 5287936)
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 13, true);
							}
						}
						catch
						{
						}
						try
						{
							// Finding 14 reads the primary value axis. The axis needs a title
							// that, trimmed and lowercased, equals an expected text. The scale
							// must be fixed from 0 to 1100 in the first variant, where either of
							// two titles is accepted, or from 0 to 1000 in the second. Exact
							// double equality is used, so 1099.9 fails.
							Microsoft.Office.Interop.Excel.Axis axis2 = (Microsoft.Office.Interop.Excel.Axis)columnChart.Axes(2, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary);
							if (StateHolder.AccessVersion == StringTable.Decode(1986))
							{
								if ((axis2.HasTitle && axis2.AxisTitle.Text.Trim().ToLower() == StringTable.Decode(370837)) || (axis2.HasTitle && axis2.AxisTitle.Text.Trim().ToLower() == StringTable.Decode(370874)))
								{
									double minimum = (double)axis2.MinimumScale;
									if (minimum == 0.0)
									{
										double maximum = (double)axis2.MaximumScale;
										if (maximum == 1100.0)
										{
											score++;
											Diagnostics2.FindingRecorder.Record(taskIndex, 14, true);
										}
									}
								}
							}
							else if (StateHolder.AccessVersion == StringTable.Decode(36425) && axis2.HasTitle && axis2.AxisTitle.Text.Trim().ToLower() == StringTable.Decode(370913))
							{
								double minimum = (double)axis2.MinimumScale;
								if (minimum == 0.0)
								{
									double maximum = (double)axis2.MaximumScale;
									if (maximum == 1000.0)
									{
										score++;
										Diagnostics2.FindingRecorder.Record(taskIndex, 14, true);
									}
								}
							}
						}
						catch
						{
						}
						try
						{
							if (otherSheet != null && otherSheet.Shapes.Count > 0)
							{
								// Any chart on the other sheet is examined. The category test
								// reads the axis of that chart, and the series test requires
								// series 1 to be a line (with or without markers) and series 2 to
								// be clustered columns. Each chart found can add these points
								// again.
								foreach (object otherShapeObject in otherSheet.Shapes)
								{
									Microsoft.Office.Interop.Excel.Shape shape2 = (Microsoft.Office.Interop.Excel.Shape)otherShapeObject;
									try
									{
										// Finding 16 reads the category names of each chart on
										// this sheet. It checks the count and the entries at two
										// fixed indexes: 1 and 10 for 14 names, or 1 and 8 for 12
										// names.
										if (shape2.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
										{
											Microsoft.Office.Interop.Excel.Chart comboChart = shape2.Chart;
											Array categoryNames = (Array)((Microsoft.Office.Interop.Excel.Axis)comboChart.Axes(1, Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary)).CategoryNames;
											if (StateHolder.AccessVersion == StringTable.Decode(1986))
											{
												if (categoryNames.Length == 14 && categoryNames.GetValue(1).ToString() == StringTable.Decode(370934) && categoryNames.GetValue(10).ToString() == StringTable.Decode(370999))
												{
													score++;
													Diagnostics2.FindingRecorder.Record(taskIndex, 16, true);
												}
											}
											else if (StateHolder.AccessVersion == StringTable.Decode(36425) && categoryNames.Length == 12 && categoryNames.GetValue(1).ToString() == StringTable.Decode(371024) && categoryNames.GetValue(8).ToString() == StringTable.Decode(371081))
											{
												score++;
												Diagnostics2.FindingRecorder.Record(taskIndex, 16, true);
											}
											if (((Microsoft.Office.Interop.Excel.Series)comboChart.SeriesCollection(1)).ChartType == Microsoft.Office.Interop.Excel.XlChartType.xlLine || ((Microsoft.Office.Interop.Excel.Series)comboChart.SeriesCollection(1)).ChartType == Microsoft.Office.Interop.Excel.XlChartType.xlLineMarkers)
											{
												// Finding 17 needs series 2 to be clustered columns,
												// and it is tested only after series 1 is a line. A
												// chart with a single series throws here, and the
												// inner catch skips it.
												if (((Microsoft.Office.Interop.Excel.Series)comboChart.SeriesCollection(2)).ChartType == Microsoft.Office.Interop.Excel.XlChartType.xlColumnClustered)
												{
													score++;
													Diagnostics2.FindingRecorder.Record(taskIndex, 17, true);
												}
											}
										}
									}
									catch
									{
									}
								}
							}
						}
						catch
						{
						}
						try
						{
							// The file path is taken before closing. The workbook is closed with
							// save, Excel is quit, and the code waits one second and calls
							// MemoryCleaner.Refresh before the saved file is read.
							string fullName = ExcelHost.ActiveWorkbook.FullName;
							ExcelHost.ActiveWorkbook.Close(true, Type.Missing, Type.Missing);
							ExcelHost.Application2.Quit();
							Thread.Sleep(1000);
							MemoryCleaner.Refresh();
							// The package step runs only when ExtractPackage returns true. It then
							// collects relationship ids and their target file names from one XML
							// part.
							if (DynamicCallSites.ExtractPackage(fullName, extractFolder))
							{
								xmlDocument = DynamicCallSites.LoadXmlDocument(extractFolder + StringTable.Decode(371104));
								if (xmlDocument != null)
								{
									xmlNode = xmlDocument.selectSingleNode(StringTable.Decode(118519));
									string relationId = "";
									string targetFile = "";
									string[] relationIds = new string[0];
									string[] targetFiles = new string[0];
									string foundTitle = "";
									i = 0;
									// For each child node, the first attribute pass captures the
									// id value and the target's file name with its path removed.
									// Attribute names are compared without regard to case.
									while (i <= xmlNode.childNodes.length - 1)
									{
										relationId = "";
										targetFile = "";
										count = 0;
										while (count <= xmlNode.childNodes.get_item(i).attributes.length - 1)
										{
											if (string.Compare(xmlNode.childNodes.get_item(i).attributes.get_item(count).nodeName, StringTable.Decode(26957), true) == 0)
											{
												relationId = xmlNode.childNodes.get_item(i).attributes.get_item(count).nodeValue.ToString();
											}
											else if (string.Compare(xmlNode.childNodes.get_item(i).attributes.get_item(count).nodeName, StringTable.Decode(321415), true) == 0)
											{
												targetFile = Path.GetFileName(xmlNode.childNodes.get_item(i).attributes.get_item(count).nodeValue.ToString());
											}
											count++;
										}
										count = 0;
										// The second pass appends the captured id and target pair
										// once for every attribute carrying a third decoded name.
										// Both arrays grow by one in step, so index Length - 1 is
										// the new slot in each. A node without that attribute adds
										// nothing.
										while (count <= xmlNode.childNodes.get_item(i).attributes.length - 1)
										{
											if (string.Compare(xmlNode.childNodes.get_item(i).attributes.get_item(count).nodeName, StringTable.Decode(321478), true) == 0)
											{
												Array.Resize<string>(ref relationIds, relationIds.Length + 1);
												Array.Resize<string>(ref targetFiles, targetFiles.Length + 1);
												relationIds[targetFiles.Length - 1] = relationId;
												targetFiles[targetFiles.Length - 1] = targetFile;
											}
											count++;
										}
										i++;
									}
									// A second XML part is loaded. The loop looks for the first
									// child with a given node name and a given decoded value,
									// takes one of its attributes as the title, and stops there.
									xmlDocument = DynamicCallSites.LoadXmlDocument(extractFolder + StringTable.Decode(371167));
									if (xmlDocument != null)
									{
										xmlNode = xmlDocument.selectSingleNode(StringTable.Decode(371208));
										if (xmlDocument != null)
										{
											i = 0;
											while (i <= xmlNode.childNodes.length - 1)
											{
												if (xmlNode.childNodes.get_item(i).nodeName == StringTable.Decode(371293) && DynamicCallSites.GetNodeValue(xmlNode.childNodes.get_item(i), StringTable.Decode(371304), StringTable.Decode(360770)) == StringTable.Decode(360777))
												{
													foundTitle = DynamicCallSites.GetAttributeValue(xmlNode.childNodes.get_item(i), StringTable.Decode(371369));
													break;
												}
												i++;
											}
											// Finding 15 is attempted only when the found title
											// equals one of the two column-chart titles used
											// earlier.
											if (foundTitle == StringTable.Decode(370315) || foundTitle == StringTable.Decode(370334))
											{
												AuditSession auditSession = new AuditSession();
												string expectedHash = "";
												// The reference hash is computed from a file under
												// DatabasePath, but only when that file exists.
												if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(371436)))
												{
													expectedHash = auditSession.ComputeHash(StateHolder.DatabasePath + StringTable.Decode(371436));
												}
												count = 0;
												// Each collected target file inside the extracted
												// folder is hashed and compared case-insensitively
												// with the reference hash. The first match awards
												// the point and ends the loop, so the point counts
												// at most once.
												while (count < targetFiles.Length)
												{
													if (File.Exists(extractFolder + StringTable.Decode(360788) + targetFiles[count]) && string.Compare(auditSession.ComputeHash(extractFolder + StringTable.Decode(360788) + targetFiles[count]), expectedHash, true) == 0)
													{
														score++;
														Diagnostics2.FindingRecorder.Record(taskIndex, 15, true);
														break;
													}
													count++;
												}
											}
										}
									}
								}
							}
						}
						catch
						{
						}
					}
					catch
					{
					}
				}
			}
			// Excel was quit in the package step, so the application is started again before the
			// second workbook is opened. This call runs even when the first workbook failed to
			// open.
			ExcelHost.StartApplication();
			if (OpenWorkbook(ref ExcelHost.ActiveWorkbook, StateHolder.DatabasePath + StringTable.Decode(346545)))
			{
				position = 0;
				count = 0;
				value = "";
				// Bit flags pass results between checks. Bit 1 marks that finding 21 passed and
				// bit 16 marks that finding 24 passed. Findings 18 and 24 read them to decide
				// which rows and address to expect.
				byte flags = 0;
				// Every later check reads the first worksheet.
				sheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];
				// The table checks for findings 18 to 24 run only when the sheet holds exactly one
				// table.
				if (sheet.ListObjects.Count == 1)
				{
					try
					{
						if (StateHolder.AccessVersion == StringTable.Decode(1986))
						{
							// Finding 19 compares the table name with a variant-specific name,
							// ignoring case.
							if (string.Compare(sheet.ListObjects[1].Name, StringTable.Decode(230406), true) == 0)
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 19, true);
							}
						}
						else if (StateHolder.AccessVersion == StringTable.Decode(36425) && string.Compare(sheet.ListObjects[1].Name, StringTable.Decode(230423), true) == 0)
						{
							score++;
							Diagnostics2.FindingRecorder.Record(taskIndex, 19, true);
						}
					}
					catch
					{
					}
					try
					{
						// Finding 20 needs row stripes on, column stripes off and a named table
						// style. All three conditions must hold.
						if (sheet.ListObjects[1].ShowTableStyleRowStripes && !sheet.ListObjects[1].ShowTableStyleColumnStripes && ((Microsoft.Office.Interop.Excel.TableStyle)sheet.ListObjects[1].TableStyle).Name.ToString() == StringTable.Decode(318689))
						{
							score++;
							Diagnostics2.FindingRecorder.Record(taskIndex, 20, true);
						}
					}
					catch
					{
					}
					try
					{
						List<string> formulas = new List<string>();
						count = 0;
						// Collects the trimmed formulas of A2 to A25, which is 24 cells. A new
						// formula adds 1, and a repeated one adds 111. The total therefore equals
						// 24 only when all 24 are distinct, and any duplicate pushes it past 24.
						for (i = 2; i <= 25; i++)
						{
							value = ((Microsoft.Office.Interop.Excel.Range)sheet.Cells[i, 1]).Formula.ToString().Trim();
							if (!formulas.Contains(value))
							{
								formulas.Add(value);
								count++;
							}
							else
							{
								count += 111;
							}
						}
					}
					catch
					{
					}
					// An exception partway through leaves count below 24, so finding 21 fails and
					// bit 1 stays clear.
					if (count == 24)
					{
						score++;
						Diagnostics2.FindingRecorder.Record(taskIndex, 21, true);
						flags |= 1;
					}
					try
					{
						position = 0;
						// Finding 22 counts the cells from B2 to B29 that have no conditional
						// formats. All 28 must be free of them.
						for (i = 2; i <= 29; i++)
						{
							if (((Microsoft.Office.Interop.Excel.Range)sheet.Cells[i, 2]).FormatConditions.Count == 0)
							{
								position++;
							}
						}
					}
					catch
					{
					}
					if (position == 28)
					{
						score++;
						Diagnostics2.FindingRecorder.Record(taskIndex, 22, true);
					}
					// Finding 23 is awarded when the sheet has no chart, whether it has no shapes
					// at all or only shapes without charts.
					if (sheet.Shapes.Count > 0)
					{
						bool hasChart = false;
						foreach (object shapeObject in sheet.Shapes)
						{
							if (((Microsoft.Office.Interop.Excel.Shape)shapeObject).HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
							{
								hasChart = true;
							}
						}
						if (!hasChart)
						{
							score++;
							Diagnostics2.FindingRecorder.Record(taskIndex, 23, true);
						}
					}
					else
					{
						score++;
						Diagnostics2.FindingRecorder.Record(taskIndex, 23, true);
					}
					try
					{
						Microsoft.Office.Interop.Excel.Range cell = null;
						int matched = 0;
						// Finding 24 reads the header texts in B1 and C1. Each header must appear
						// inside the expected formula in the total cell below it. The total cell
						// is B26 and C26 when bit 1 is set, and B30 and C30 otherwise. A decoded
						// token is removed from both sides before the comparison, and both columns
						// must match.
						for (i = 2; i <= 3; i++)
						{
							cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[1, i];
							string header = cell.Text.ToString();
							if ((int)(flags & 1) == 1)
							{
								cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[26, i];
							}
							else
							{
								cell = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[30, i];
							}
							if (cell.Formula.ToString().Replace(StringTable.Decode(20656), "") == (StringTable.Decode(371483) + header + StringTable.Decode(221040)).Replace(StringTable.Decode(20656), ""))
							{
								matched++;
							}
						}
						if (matched == 2)
						{
							score++;
							Diagnostics2.FindingRecorder.Record(taskIndex, 24, true);
							flags |= 16;
						}
					}
					catch
					{
					}
					try
					{
						// Finding 18 compares the table's A1-style range address with one of four
						// expected addresses. The choice depends on whether bits 1 and 16 are both
						// set, only bit 1 is set, only bit 16 is set, or neither is set. The order
						// of the tests matters, because flags with value 17 would also satisfy the
						// single-bit tests.
						if ((int)(flags & 17) == 17)
						{
							if (sheet.ListObjects[1].Range.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString() == StringTable.Decode(371514))
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 18, true);
							}
						}
						else if ((int)(flags & 1) == 1)
						{
							if (sheet.ListObjects[1].Range.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString() == StringTable.Decode(371535))
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 18, true);
							}
						}
						else if ((int)(flags & 16) == 16)
						{
							if (sheet.ListObjects[1].Range.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString() == StringTable.Decode(371556))
							{
								score++;
								Diagnostics2.FindingRecorder.Record(taskIndex, 18, true);
							}
						}
						else if (sheet.ListObjects[1].Range.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString() == StringTable.Decode(368695))
						{
							score++;
							Diagnostics2.FindingRecorder.Record(taskIndex, 18, true);
						}
					}
					catch
					{
					}
				}
				try
				{
					// Finding 25 takes the first sparkline group in column D. It accepts at least
					// 25 sparklines with one of three source ranges, or at least 24 with the
					// second source range. The first matching branch awards the point, so it
					// counts at most once.
					if (((Microsoft.Office.Interop.Excel.Range)sheet.Columns[4, Type.Missing]).SparklineGroups[1].Count >= 25 && ((Microsoft.Office.Interop.Excel.Range)sheet.Columns[4, Type.Missing]).SparklineGroups[1].SourceData == StringTable.Decode(371577))
					{
						score++;
						Diagnostics2.FindingRecorder.Record(taskIndex, 25, true);
					}
					else if (((Microsoft.Office.Interop.Excel.Range)sheet.Columns[4, Type.Missing]).SparklineGroups[1].Count >= 25 && ((Microsoft.Office.Interop.Excel.Range)sheet.Columns[4, Type.Missing]).SparklineGroups[1].SourceData == StringTable.Decode(371590))
					{
						score++;
						Diagnostics2.FindingRecorder.Record(taskIndex, 25, true);
					}
					else if (((Microsoft.Office.Interop.Excel.Range)sheet.Columns[4, Type.Missing]).SparklineGroups[1].Count >= 24 && ((Microsoft.Office.Interop.Excel.Range)sheet.Columns[4, Type.Missing]).SparklineGroups[1].SourceData == StringTable.Decode(371590))
					{
						score++;
						Diagnostics2.FindingRecorder.Record(taskIndex, 25, true);
					}
					else if (((Microsoft.Office.Interop.Excel.Range)sheet.Columns[4, Type.Missing]).SparklineGroups[1].Count >= 25 && ((Microsoft.Office.Interop.Excel.Range)sheet.Columns[4, Type.Missing]).SparklineGroups[1].SourceData == StringTable.Decode(371603))
					{
						score++;
						Diagnostics2.FindingRecorder.Record(taskIndex, 25, true);
					}
				}
				catch
				{
				}
				try
				{
					double current = 0.0;
					Microsoft.Office.Interop.Excel.Range cell2 = null;
					count = 0;
					// Finding 26 compares each of B3 to B25 with the cell above it and counts the
					// rows where the value is less than or equal to the one above. All 23
					// comparisons must pass, so the column must be in non-increasing order. If a
					// value cannot be converted, current keeps the previous row's number.
					for (i = 3; i <= 25; i++)
					{
						cell2 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[i, 2];
						try
						{
							current = Convert.ToDouble(cell2.get_Value(Type.Missing));
						}
						catch
						{
						}
						cell2 = (Microsoft.Office.Interop.Excel.Range)sheet.Cells[i - 1, 2];
						try
						{
							if (current <= Convert.ToDouble(cell2.get_Value(Type.Missing)))
							{
								count++;
							}
						}
						catch
						{
						}
					}
					if (count >= 23)
					{
						score++;
						Diagnostics2.FindingRecorder.Record(taskIndex, 26, true);
					}
				}
				catch
				{
				}
				try
				{
					// Finding 27 needs the table's filter to be active, and count must end at
					// exactly 2. Each enabled filter whose first criterion matches adds 1, and a
					// non-empty second criterion adds 10 more. So two single-criterion filters
					// pass, but one filter with two criteria fails. A match on the variant
					// criterion continues the loop and skips the general criterion test.
					count = 0;
					if (sheet.ListObjects.Count == 1 && sheet.ListObjects[1].AutoFilter.FilterMode)
					{
						for (i = 1; i <= sheet.ListObjects[1].AutoFilter.Filters.Count; i++)
						{
							try
							{
								if (sheet.ListObjects[1].AutoFilter.Filters[i].On)
								{
									if ((StateHolder.AccessVersion == StringTable.Decode(1986) && sheet.ListObjects[1].AutoFilter.Filters[i].Criteria1.ToString() == StringTable.Decode(371616)) || (StateHolder.AccessVersion == StringTable.Decode(36425) && sheet.ListObjects[1].AutoFilter.Filters[i].Criteria1.ToString() == StringTable.Decode(371623)))
									{
										count++;
										try
										{
											if (sheet.ListObjects[1].AutoFilter.Filters[i].Criteria2.ToString() != "")
											{
												count += 10;
											}
											continue;
										}
										catch
										{
											continue;
										}
									}
									if (sheet.ListObjects[1].AutoFilter.Filters[i].Criteria1.ToString() == StringTable.Decode(371630))
									{
										count++;
										try
										{
											if (sheet.ListObjects[1].AutoFilter.Filters[i].Criteria2.ToString() != "")
											{
												count += 10;
											}
										}
										catch
										{
										}
									}
								}
							}
							catch
							{
							}
						}
					}
					if (count == 2)
					{
						score++;
						Diagnostics2.FindingRecorder.Record(taskIndex, 27, true);
					}
				}
				catch
				{
				}
				try
				{
					double expected = 0.0;
					// Finding 28 reads cells as numbers and compares them with reference values in
					// row 2, columns H to K (or row 1 for the second variant's first path). An
					// empty cell throws when parsed, and the catch then withholds the point.
					if (StateHolder.AccessVersion == StringTable.Decode(1986))
					{
						double cellC2 = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[2, 3]).get_Value(Type.Missing).ToString());
						expected = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[2, 8]).get_Value(Type.Missing).ToString());
						bool firstMatches = cellC2 == expected;
						// First variant: C2 must equal H2. After that, either C4 equals I2 and C9
						// and C10 equal J2 and K2, or C3, C4 and C5 equal I2, J2 and K2.
						if (firstMatches)
						{
							double cellC4 = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[4, 3]).get_Value(Type.Missing).ToString());
							expected = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[2, 9]).get_Value(Type.Missing).ToString());
							if (cellC4 == expected)
							{
								double cellC9 = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[9, 3]).get_Value(Type.Missing).ToString());
								expected = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[2, 10]).get_Value(Type.Missing).ToString());
								if (cellC9 == expected)
								{
									double cellC10 = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[10, 3]).get_Value(Type.Missing).ToString());
									expected = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[2, 11]).get_Value(Type.Missing).ToString());
									if (cellC10 == expected)
									{
										score++;
										Diagnostics2.FindingRecorder.Record(taskIndex, 28, true);
									}
								}
							}
							else
							{
								double cellC3 = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[3, 3]).get_Value(Type.Missing).ToString());
								expected = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[2, 9]).get_Value(Type.Missing).ToString());
								if (cellC3 == expected)
								{
									double cellC4Again = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[4, 3]).get_Value(Type.Missing).ToString());
									expected = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[2, 10]).get_Value(Type.Missing).ToString());
									if (cellC4Again == expected)
									{
										double cellC5 = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[5, 3]).get_Value(Type.Missing).ToString());
										expected = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[2, 11]).get_Value(Type.Missing).ToString());
										if (cellC5 == expected)
										{
											score++;
											Diagnostics2.FindingRecorder.Record(taskIndex, 28, true);
										}
									}
								}
							}
						}
					}
					else if (StateHolder.AccessVersion == StringTable.Decode(36425))
					{
						// Second variant: B4 must equal H1. After that, either B7 and B9 equal I1
						// and J1, or, when B7 differs, C3, C4 and C5 equal I2, J2 and K2.
						double cellB4 = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[4, 2]).get_Value(Type.Missing).ToString());
						expected = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[1, 8]).get_Value(Type.Missing).ToString());
						if (cellB4 == expected)
						{
							double cellB7 = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[7, 2]).get_Value(Type.Missing).ToString());
							expected = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[1, 9]).get_Value(Type.Missing).ToString());
							if (cellB7 == expected)
							{
								double cellB9 = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[9, 2]).get_Value(Type.Missing).ToString());
								expected = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[1, 10]).get_Value(Type.Missing).ToString());
								if (cellB9 == expected)
								{
									score++;
									Diagnostics2.FindingRecorder.Record(taskIndex, 28, true);
								}
							}
							else
							{
								double cellC3 = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[3, 3]).get_Value(Type.Missing).ToString());
								expected = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[2, 9]).get_Value(Type.Missing).ToString());
								if (cellC3 == expected)
								{
									double cellC4 = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[4, 3]).get_Value(Type.Missing).ToString());
									expected = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[2, 10]).get_Value(Type.Missing).ToString());
									if (cellC4 == expected)
									{
										double cellC5 = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[5, 3]).get_Value(Type.Missing).ToString());
										expected = double.Parse(((Microsoft.Office.Interop.Excel.Range)sheet.Cells[2, 11]).get_Value(Type.Missing).ToString());
										if (cellC5 == expected)
										{
											score++;
											Diagnostics2.FindingRecorder.Record(taskIndex, 28, true);
										}
									}
								}
							}
						}
					}
				}
				catch
				{
				}
				try
				{
					// Finding 29 reads the comment on A26, trims and lowercases it, and removes
					// newlines and two decoded tokens. The result must equal the Excel user name
					// in lowercase followed by one of two expected texts, compared without regard
					// to case. A cell without a comment throws, and the point is withheld.
					value = ((Microsoft.Office.Interop.Excel.Range)sheet.Cells[26, 1]).Comment.Text(Type.Missing, Type.Missing, Type.Missing).Trim().ToLower();
					value = value.Replace(Environment.NewLine, "");
					value = value.Replace(StringTable.Decode(204112), "");
					value = value.Replace(StringTable.Decode(204115), "");
					if (string.Compare(value, ExcelHost.Application2.UserName.ToLower() + StringTable.Decode(371639), true) == 0)
					{
						score++;
						Diagnostics2.FindingRecorder.Record(taskIndex, 29, true);
					}
					else if (string.Compare(value, ExcelHost.Application2.UserName.ToLower() + StringTable.Decode(371704), true) == 0)
					{
						score++;
						Diagnostics2.FindingRecorder.Record(taskIndex, 29, true);
					}
				}
				catch
				{
				}
				try
				{
					if (sheet.Shapes.Count > 0)
					{
						// Finding 30 looks for the first shape whose text-effect text matches and
						// whose top-left cell has the expected address. Shapes without text
						// effects throw in the inner catch and are skipped.
						foreach (object shapeObject in sheet.Shapes)
						{
							Microsoft.Office.Interop.Excel.Shape shape3 = (Microsoft.Office.Interop.Excel.Shape)shapeObject;
							try
							{
								if (shape3.TextEffect.Text == StringTable.Decode(92486))
								{
									Microsoft.Office.Interop.Excel.Range topLeftCell = shape3.TopLeftCell;
									if (topLeftCell.get_Address(Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing) == StringTable.Decode(371761))
									{
										score++;
										Diagnostics2.FindingRecorder.Record(taskIndex, 30, true);
										break;
									}
								}
							}
							catch
							{
							}
						}
					}
				}
				catch
				{
				}
			}
			// The total and its text form go to ResultReporter. When it returns true, the score
			// stored for StateHolder.ResultIndex replaces the computed total.
			if (ResultReporter.Report(taskIndex, score, score.ToString().Trim()))
			{
				score = DynamicBinder.Entries[StateHolder.ResultIndex].Score;
				return score;
			}
			return score;
		}
	}
}
