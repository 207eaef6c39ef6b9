/*
 * Grades charts and cells in the open Excel workbook by reading them through Office interop and
 * passing a point total to ResultReporter.Report. Every check first needs at least one open
 * workbook and a non-null active workbook. The chart checks then activate the first workbook and
 * select a worksheet and its first shape, and read the chart from the first window's ActiveChart,
 * so the selection has to come before that read. Each check compares chart, axis, series, point,
 * legend or cell values against fixed expectations and adds to a local score. The method returns 1
 * when Report accepts the question index, score and text it is given, and 0 otherwise.
 */
using System;
using System.Linq;
using System.Web;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Diagnostics.Eventing.Reader;
using System.IO.Packaging;
using System.Collections.Generic;
using System.Management;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Automation;
using System.Windows.Shapes;
using System.Reflection;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Interop.Access.Dao;
using Microsoft.Office.Interop.Outlook;
using Application = System.Windows.Forms.Application;
using Window = System.Windows.Window;
using ListBox = System.Windows.Controls.ListBox;
using Point = System.Drawing.Point;
using TextBox = System.Windows.Controls.TextBox;
using CheckBox = System.Windows.Controls.CheckBox;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;

namespace Validation
{
    partial class WorkbookValidator
    {
        #region Methods

        //Chart Objects

		public static int CheckSeriesLinks(int questionIndex)
		{
            int score = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
            {
                // Keyed by StateHolder.AccessVersion, each array holds the sheet to open, the
                // series formula expected when any ExtendedCheck flag is set, and the formula
                // expected otherwise; a version missing from the table makes the indexer throw
                // KeyNotFoundException.
                Dictionary<string, string[]> safeSeriesFormulas = new Dictionary<string, string[]>();
                safeSeriesFormulas.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(278474), StringTable.Decode(400064), StringTable.Decode(400308) });
                safeSeriesFormulas.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(278474), StringTable.Decode(400546), StringTable.Decode(400796) });
                // This entry has the same three values as the one above it, so both versions are
                // graded alike.
                safeSeriesFormulas.Add(StringTable.Decode(2416), new string[] { StringTable.Decode(278474), StringTable.Decode(400546), StringTable.Decode(400796) });
                safeSeriesFormulas.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(278457), StringTable.Decode(401040), StringTable.Decode(401290) });

                Worksheet oWSheet = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[safeSeriesFormulas[StateHolder.AccessVersion][0]];

                // The sheet was looked up through ActiveWorkbook, but the workbook at index 1 is
                // activated before selecting, so the chart read below is taken from the first
                // window.
                ExcelHost.Application2.Workbooks[1].Activate();
                oWSheet.Select(System.Type.Missing);
                oWSheet.Shapes.Item(1).Select(System.Type.Missing);

                Microsoft.Office.Interop.Excel.Chart cht2 = ExcelHost.Application2.Windows[1].ActiveChart;
                if (cht2.ChartType == Excel.XlChartType.xlPie)
                {
                    // The flags pick both the expected formula (index 1 or 2) and the suffix
                    // appended to DatabasePath for the expected link, so the two branches never
                    // mix values.
                    if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
                    {
                        if (cht2.SeriesCollection(1).Formula.ToString() == safeSeriesFormulas[StateHolder.AccessVersion][1])
                        {
                            // Link paths are compared case-insensitively. LinkSources returns null
                            // when the workbook has no links, which scores no point here.
                            if (ExcelHost.ActiveWorkbook.LinkSources() != null && ExcelHost.ActiveWorkbook.LinkSources().GetValue(1).ToString().ToLower() == (StateHolder.DatabasePath + StringTable.Decode(401534)).ToLower())
                            {
                                score = score + 1;
                            }
                        }
                    }
                    else if (cht2.SeriesCollection(1).Formula.ToString() == safeSeriesFormulas[StateHolder.AccessVersion][2])
                    {
                        // Only the first link source is compared, so a workbook with several links
                        // passes as long as the first one matches.
                        if (ExcelHost.ActiveWorkbook.LinkSources() != null && ExcelHost.ActiveWorkbook.LinkSources().GetValue(1).ToString().ToLower() == (StateHolder.DatabasePath + StringTable.Decode(401595)).ToLower())
                        {
                            score = score + 1;
                        }
                    }
                }
                // At most one point is possible here; the text sent with it is four times the
                // score, so a pass sends "4" and a fail "0".
                if (ResultReporter.Report(questionIndex, score,
                (score + score + score + score).ToString().Trim()))
				{
					return 1;
				}
			}
			return 0;
		}
		
		public static int CheckCellFormulas(int questionIndex)
		{
			int score = 0;

			if (ExcelHost.Application2.Workbooks.Count > 0)
			{
				if (ExcelHost.ActiveWorkbook != null)
				{
					score = 0;
					// The first sheet by position is read, whatever its name, and column 2 of rows
					// 1 to 5 (B1:B5) is checked.
					Worksheet oWSheet = ExcelHost.ActiveWorkbook.Sheets[1];

					// Every call starts from a base of 5, so the total runs from 5 (no formula
					// matches) to 10 (all five match).
					score = score + 5;

					// Two substrings are stripped from the cell formula but only the first from
					// the expected text, so the second must not occur in the expected value for a
					// match to be possible.
					if ((((Excel.Range)oWSheet.Cells[1, 2]).Formula).ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(401654).Replace(StringTable.Decode(20656), ""))
					{
						score = score + 1;
					}

					if ((((Excel.Range)oWSheet.Cells[2, 2]).Formula).ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(401701).Replace(StringTable.Decode(20656), ""))
					{
						score = score + 1;
					}

					if ((((Excel.Range)oWSheet.Cells[3, 2]).Formula).ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(401756).Replace(StringTable.Decode(20656), ""))
					{
						score = score + 1;
					}

					if ((((Excel.Range)oWSheet.Cells[4, 2]).Formula).ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(401803).Replace(StringTable.Decode(20656), ""))
					{
						score = score + 1;
					}

					if ((((Excel.Range)oWSheet.Cells[5, 2]).Formula).ToString().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(92920), "") == StringTable.Decode(401850).Replace(StringTable.Decode(20656), ""))
					{
						score = score + 1;
					}

					// The text sent is three times the score, e.g. three matching cells give 5 + 3
					// = 8 and the text "24".
					if (ResultReporter.Report(questionIndex, score,
                    (score + score + score).ToString().Trim()))
					{
						return 1;
					}
				}
			}
			return 0;
		}
		
		public static int CheckPieSliceAngle(int questionIndex)
		{
			int score = 0;

			if (ExcelHost.Application2.Workbooks.Count > 0)
			{
				if (ExcelHost.ActiveWorkbook != null)
				{
                    ExcelHost.Application2.Workbooks[1].Activate();
                    ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Select(System.Type.Missing);
					((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Shapes.Item(1).Select(System.Type.Missing);

					Microsoft.Office.Interop.Excel.Chart cht = ExcelHost.Application2.Windows[1].ActiveChart;
					if (cht.ChartType == Excel.XlChartType.xlPie)
					{
						// The angle is truncated to int and must lie from 183 to 213 inclusive;
						// 200 scores, 180 and 214 do not.
						if ((int)cht.ChartGroups(1).FirstSliceAngle >= 0 + 180 + 3)
						{
							if ((int)cht.ChartGroups(1).FirstSliceAngle <= 0 + 180 + 33)
							{
                                score = score + 1;
							}
						}
					}

					// The score is 0 or 1 and is also sent as the text.
					if (ResultReporter.Report(questionIndex, score, score.ToString().Trim()))
					{
						return 1;
					}
				}
			}
			return 0;
		}

		//Value Axis Formatting

		public static int CheckAxisFormatting(int questionIndex)
		{
			int score = 0;
            // Stays empty unless every check up to the maximum-scale test passes, so Report gets
            // an empty string when an earlier axis setting differs.
            string valueAxisMax = "";
            if (ExcelHost.Application2.Workbooks.Count > 0)
			{
				if (ExcelHost.ActiveWorkbook != null)
				{
                    ExcelHost.Application2.Workbooks[1].Activate();
                    ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Select(System.Type.Missing);
					((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Shapes.Item(1).Select(System.Type.Missing);

					Microsoft.Office.Interop.Excel.Chart cht = ExcelHost.Application2.Windows[1].ActiveChart;
					// The value axis is checked only on a clustered bar chart; any other chart
					// type leaves the score at 0.
					if (cht.ChartType == Excel.XlChartType.xlBarClustered)
					{
						if ((int)cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).Border.Weight == 1)
						{
							if ((int)cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).Border.LineStyle == -4105 || (int)cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).Border.LineStyle == 1)  //  XlLineStyle.xlContinuous 
							{
								if ((int)cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).MajorTickMark == 3)  //  XlTickMark.xlTickMarkOutside
								{
									if ((int)cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).MinorTickMark == 3)  //   XlTickMark.xlTickMarkOutside
									{
										if ((int)cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).TickLabelPosition == 4)  //   XlTickLabelPosition.xlTickLabelPositionNextToAxis
										{
											if (cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).MinimumScale == 0)
											{
												if (cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).MaximumScale == 16000)
												{
                                                    // Recorded before the remaining tests, so a chart
                                                    // that fails only on units, order, scale, display
                                                    // unit or font still reports "16000".
                                                    valueAxisMax = cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).MaximumScale.ToString();
                                                    if (cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).MajorUnit == 2000)
													{
														if (cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).MinorUnit == 1000)
														{
															if (cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).ReversePlotOrder == false)
															{
																if ((int)cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).ScaleType == -4132)
																{
																	if ((int)cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).DisplayUnit == -4142)
																	{
																		if ((double)cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).TickLabels.Font.Size == 8)
																		{
																			// Under any ExtendedCheck flag the font colour is
																			// cast to int and compared with one value; otherwise
																			// it is cast to double and compared with another.
																			if (ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour)
																			{
																				if ((int)cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).TickLabels.Font.Color == 8355711)
                                                                                {
                                                                                    score = score + 1;
																				}
																			}
																			else if ((double)cht.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary).TickLabels.Font.Color == 8421504)
																			{
                                                                                score = score + 1;
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}

					// The score is 0 or 1, and the text is the recorded maximum scale rather than
					// the score.
					if (ResultReporter.Report(questionIndex, score, valueAxisMax.ToString().Trim()))
					{
						return 1;
					}
				}
			}
			return 0;
		}

		public static int CheckUniformExplosion(int questionIndex)
		{
			int score = 0;
			// Holds the whole series' explosion value, which each point is then compared with.
			int seriesExplosion = 0;
			int pointIndex = 0;

			if (ExcelHost.Application2.Workbooks.Count > 0)
			{
				if (ExcelHost.ActiveWorkbook != null)
				{
                    ExcelHost.Application2.Workbooks[1].Activate();
                    ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Select(System.Type.Missing);
					((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Shapes.Item(1).Select(System.Type.Missing);

					Microsoft.Office.Interop.Excel.Chart cht1 = ExcelHost.Application2.Windows[1].ActiveChart;

					if (cht1.ChartType == Excel.XlChartType.xlPieExploded)
					{
						// The series explosion must be over 2 and the series must have exactly 9
						// points before any point is counted.
						if ((int)cht1.SeriesCollection(1).Explosion > 2)
						{
							Microsoft.Office.Interop.Excel.Points pts = (Microsoft.Office.Interop.Excel.Points)cht1.SeriesCollection(1).Points();

							if (pts.Count == 9)
							{
								seriesExplosion = (int)cht1.SeriesCollection(1).Explosion;
								for (pointIndex = 0 + 1; pointIndex <= pts.Count; ++pointIndex)
								{
									// Each point whose own explosion equals the series value adds
									// one, so a uniform explosion scores 9.
									if ((int)pts.Item(pointIndex).Explosion == seriesExplosion)
									{
                                        score = score + 1;
									}
								}
							}
						}
					}

					// The text is twice the score, e.g. all nine points matching sends "18".
					if (ResultReporter.Report(questionIndex, score, (score + score).ToString().Trim()))
					{
						return 1;
					}
				}
			}
			return 0;
		}

		public static int CheckPointExplosions(int questionIndex)
		{
			int score = 0;

			int pointIndex = 0;
			if (ExcelHost.Application2.Workbooks.Count > 0 && ExcelHost.ActiveWorkbook != null)
			{
                ExcelHost.Application2.Workbooks[1].Activate();
                ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Select(System.Type.Missing);
				((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Shapes.Item(1).Select(System.Type.Missing);

				Microsoft.Office.Interop.Excel.Chart cht2 = ExcelHost.Application2.Windows[1].ActiveChart;

				if (cht2.ChartType == Excel.XlChartType.xlPie)
				{
					Microsoft.Office.Interop.Excel.Points pts = (Microsoft.Office.Interop.Excel.Points)cht2.SeriesCollection(1).Points();

					if (pts.Count == 9)
					{
						for (pointIndex = 0 + 1; pointIndex <= pts.Count; ++pointIndex)
						{
							Microsoft.Office.Interop.Excel.Point pt2 = pts.Item(pointIndex);
							// Points are 1-based; points 3 and 6 must be pulled out by more than
							// 1, and every other point must have an explosion of exactly 0.
							if (pointIndex == 3 || pointIndex == 6)
							{
								if (pt2.Explosion > 1)
								{
                                    score = score + 1;
								}
							}
							else if (pt2.Explosion == 0)
							{
                                score = score + 1;
							}
						}
					}
				}

				// A full pass gives 9 points and the text "27", three times the score.
				if (ResultReporter.Report(questionIndex, score, (score + score + score).ToString().Trim()))
				{
					return 1;
				}
			}
			return 0;
		}
		
		//Resize the Chart Legend
		
		public static int CheckLegendLayout(int questionIndex)
		{
			int score = 0;
            // Set only when the chart is a pie, so Report gets an empty string for any other chart
            // type.
            string chartType = "";

			if (ExcelHost.Application2.Workbooks.Count > 0)
			{
				if (ExcelHost.ActiveWorkbook != null)
				{
                    ExcelHost.Application2.Workbooks[1].Activate();
                    ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Select(System.Type.Missing);

					Microsoft.Office.Interop.Excel.Shape sh = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2]).Shapes.Item(1);
					sh.Select(System.Type.Missing);
					Microsoft.Office.Interop.Excel.Chart cht2 = ExcelHost.Application2.Windows[1].ActiveChart;

					if (cht2.ChartType == Excel.XlChartType.xlPie)
					{
                        chartType = ((int)cht2.ChartType).ToString();

						// The legend must sit within 3 points of the chart's top-left corner and
						// be over 1 point tall before its width is tried.
						if (cht2.Legend.Top <= 0 + 3)
						{
							if (cht2.Legend.Left <= 0 + 3)
							{
								if (cht2.Legend.Height > 0 + 1)
								{
									double previousWidth = (double)cht2.Legend.Width;
									// This writes to the learner's workbook: the saved width is
									// put back after the check, whatever the score.
									cht2.Legend.Width = sh.Width * 2;
									// The score is given only when setting the width to twice the
									// shape's width leaves the legend within 5 points of its old
									// width, that is when the new width does not take effect.
									if (System.Math.Abs(cht2.Legend.Width - previousWidth) < 0 + 5)
									{
                                        // The layout is worth three points at once, so the score
                                        // is 0 or 3.
                                        score = score + 1;
                                        score = score + 1;
                                        score = score + 1;
									}
									cht2.Legend.Width = previousWidth;
								}
							}
						}
					}

					// The text sent is the pie chart type as a number, not the score.
					if (ResultReporter.Report(questionIndex, score, chartType.ToString().Trim()))
					{
						return 1;
					}
				}
			}
			return 0;
		}
        #endregion
    }
}
