/*
 * Grades one project of a PowerPoint exam by inspecting the open presentation through Office
 * interop and, in projects 4 and 5, the XML inside the saved package. It connects to PowerPoint,
 * picks the first open presentation whose lowercased full path contains a decoded prefix plus the
 * project number, saves it and waits for the save, then switches on the project number. Each case
 * builds a table of expected strings keyed by StateHolder.AccessVersion, runs its checks, and sets
 * Grade to 1 on zero-based entries of that project's Tasks in
 * DynamicBinder.Entries[StateHolder.ResultIndex]. Each case then recounts the project Grade as the
 * number of tasks with a positive grade. Task grades are only raised here, never reset, and the
 * method returns 0 whenever it completes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using PPT = Microsoft.Office.Interop.PowerPoint;
using Excel = Microsoft.Office.Interop.Excel;
using MSXML;
using Microsoft.Win32;
using Microsoft.Office.Core;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;
namespace Validation
{
	internal partial class ExcelGrader
	{
		/// <summary>
		/// Reads and writes shared state: the presentations and powerPointApp fields, and the
		/// result tree at DynamicBinder.Entries[StateHolder.ResultIndex]. A projectNumber outside 1
		/// to 7 matches no case and leaves the results untouched.
		/// </summary>
		private int GradeExam16507(int examId, int projectNumber)
		{
			// Stays null when no open presentation matches. Every case guards its checks on this,
			// and the save step below relies on its catch for the null case.
			PPT.Presentation presentation = null;
			// Fills the presentations collection and the application field by reference. Both are
			// read again later, and project 3 uses the collection to close another open
			// presentation.
			this.ConnectPowerPoint
			(
				ref this.presentations,
				ref this.powerPointApp
			);
			if
			(
				this.presentations != null
				&& this.presentations.Count > 0
			)
			{
				// The first match in collection order wins, so when two matching files are open
				// only the earlier one is graded.
				foreach (PPT.Presentation candidate in this.presentations)
				{
					if
					(
						candidate.FullName.ToLower().Contains
						(
							StringTable.Decode(729059) + projectNumber.ToString()
						)
					)
					{
						presentation = candidate;
						break;
					}
				}
			}
			// Saving first makes the file on disk match the open document. Alerts are suppressed
			// so that no dialog blocks the save. Any failure here, including a null presentation,
			// is swallowed.
			try
			{
				this.powerPointApp.DisplayAlerts = PPT.PpAlertLevel.ppAlertsNone;
				presentation.Save();
				Stopwatch stopwatch = new Stopwatch();
				stopwatch.Start();
				// Polls Saved every 100 ms for at most 4000 ms. If the flag never turns true, the
				// loop simply ends and grading goes on.
				while
				(
					presentation.Saved != Microsoft.Office.Core.MsoTriState.msoTrue
					&&
					stopwatch.ElapsedMilliseconds < 4000
				)
				{
					MemoryCleaner.Refresh();
					System.Threading.Thread.Sleep(100);
				}
				stopwatch.Stop();
			}
			catch { }
			// Restored in its own try, so alerts come back even when the save step threw.
			try
			{
				this.powerPointApp.DisplayAlerts = PPT.PpAlertLevel.ppAlertsAll;
			}
			catch { }
			// Each case fills this with three keyed arrays, and the lookup key is
			// StateHolder.AccessVersion, which must equal one of the keys or the indexer throws
			// KeyNotFoundException. Checks read entries by fixed position, so the two populated
			// sets must keep the same order.
			Dictionary<string, object[]> checks = null;
			#region First
			switch (projectNumber)
			{
				#region One
				// Project 1 grades seven tasks: no hyperlinks on slide 1, slide 2 text, a
				// four-slide custom show, a clustered 3-D bar chart and a six-row table on
				// matching slides, the transition on exactly eight visible slides, and the Final
				// flag.
				case 1:
					#region Check Task
					checks = new Dictionary<string, object[]>();
					checks.Add(StringTable.Decode(1986), new object[] { "" });

					// Entries: [0] slide 2 text, [1] custom show name, [2] expected slide IDs with
					// a padding entry at 0, [3] title of the chart slide, [4] the transition
					// effect compared with each visible slide's EntryEffect.
					checks.Add(StringTable.Decode(36425), new object[] {
						StringTable.Decode(729098),
						StringTable.Decode(729143),
						new object[] { 0,257,259,260,261 },
						StringTable.Decode(729158),
						(PPT.PpEntryEffect)3909
					});

					checks.Add(StringTable.Decode(17179), new object[] {
						StringTable.Decode(729203),
						StringTable.Decode(729143),
						new object[] { 0,257,259,260,261 },
						StringTable.Decode(729226),
						(PPT.PpEntryEffect)3909
					});
					#endregion Check Task
					if (presentation != null)
					{
						#region 2-1
						// Slides is one-based, so Slides[1] is the first slide; zero hyperlinks
						// there earns Tasks[0].
						if (presentation.Slides[1].Hyperlinks.Count == 0)
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
						#endregion 2-1
						#region 2-2
						// The first shape's full text on slide 2 must equal entry [0] exactly,
						// including case and surrounding spaces, since it is not trimmed.
						if (presentation.Slides.Count >= 2)
						{
							if (presentation.Slides[2].Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
							{
								if (presentation.Slides[2].Shapes[1].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
								{
									if (presentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.Equals(checks[StateHolder.AccessVersion][0].ToString()))
										DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
								}
							}
						}
						#endregion 2-2
						#region 2-3
						// Requires exactly one custom show, named like entry [1] ignoring case,
						// holding exactly four slides.
						if (presentation.SlideShowSettings.NamedSlideShows.Count == 1)
						{
							if (String.Compare(presentation.SlideShowSettings.NamedSlideShows[1].Name, checks[StateHolder.AccessVersion][1].ToString(), true) == 0)
							{
								if (presentation.SlideShowSettings.NamedSlideShows[1].Count == 4)
								{
									Array slideIds = ((Array)presentation.SlideShowSettings.NamedSlideShows[1].SlideIDs);
									int matchCount = 0;
									// Slide IDs are compared in order against the expected list,
									// so the same slides in a different order fail. SlideIDs starts
									// at 1, and the expected list's entry 0 is padding, so the four
									// IDs are compared with entries 1 to 4.
									for (int i = 0; i < slideIds.Length; i++)
									{
										if
										(
											slideIds.GetValue(slideIds.GetLowerBound(0) + i).Equals
											((checks[StateHolder.AccessVersion][2] as object[])[i + 1])
										)
											matchCount++;
									}
									// matchCount equals Length only when every position matched,
									// so 3 matches out of 4 leaves Tasks[2] unset.
									if (matchCount == slideIds.Length)
										DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
								}
							}
						}
						#endregion 2-3
						#region 2-4
						// Counts slides that are not hidden and whose transition equals entry [4].
						// Exactly eight are needed, so a ninth matching slide fails the check just
						// as seven would.
						int transitionCount = 0;
						foreach (PPT.Slide slide in presentation.Slides)
						{
							// Only slides with exactly four shapes, whose first shape's text
							// equals entry [3] ignoring case, are searched for the chart and the
							// table.
							if (slide.Shapes.Count == 4)
							{
								if (slide.Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
								{
									if (slide.Shapes[1].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
									{
										if
										(
											String.Compare(slide.Shapes[1].TextFrame.TextRange.Text, checks[StateHolder.AccessVersion][3].ToString(), true) == 0
										)
										{
											foreach (PPT.Shape shape in slide.Shapes)
											{
												if (shape.HasChart == MsoTriState.msoTrue)
												{
													// Tasks[3] is granted for a chart of type
													// xl3DBarClustered on such a slide.
													if (shape.Chart.ChartType == Microsoft.Office.Core.XlChartType.xl3DBarClustered)
													{
														try
														{
															if (((PPT.SeriesCollection)shape.Chart.SeriesCollection(Type.Missing)).Count == 1)
																DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
														}
														catch
														{ }
														DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
													}
												}

												if (shape.HasTable == MsoTriState.msoTrue)
												{
													if (shape.Table.Rows.Count == 6)
													{
														// The table needs exactly six rows, and its first
														// row height must be within 0.5 point of 56.5, so
														// 56.2 passes while 57.0 fails.
														if (Math.Abs(shape.Table.Rows[1].Height - 56.5) < 0.5)
															DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
													}
												}
											}
										}
									}
								}
							}
							if (slide.SlideShowTransition.Hidden == Microsoft.Office.Core.MsoTriState.msoFalse)
							{
								if (slide.SlideShowTransition.EntryEffect == (PPT.PpEntryEffect)checks[StateHolder.AccessVersion][4])
									transitionCount++;
							}
						}
						if (transitionCount == 8)
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
						#endregion 2-4
						#region 2-6
						// Final is the presentation's marked-as-final flag; true earns Tasks[6].
						if (presentation.Final)
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
						#endregion 2-6
						// Project 1's tally sits inside the null check, so with no presentation
						// its project Grade is left as it was. The other cases recount it
						// regardless.
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
						foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
						{
							if (task.Grade > 0)
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
						}
					}
					break;
				#endregion One
				#region Two
				// Project 2 checks the first two slides' texts and slide 1's layout, one slide's
				// grouping and fill colour, another slide's SmartArt layout, style, node text and
				// comment, and a picture placed right of the SmartArt.
				case 2:
					#region Check Task
					checks = new Dictionary<string, object[]>();
					checks.Add(StringTable.Decode(1986), new object[] { "" });
					// Entries [0] to [3] are the expected texts of the two shapes on each of the
					// first two slides. [4] and [5] are titles that pick the two checked slides,
					// [6] and [7] SmartArt layout and quick-style names, [8] a shape-name
					// fragment, [9] a node text and [10] the comment text.
					checks.Add(StringTable.Decode(36425), new object[] {
						#region Set1
						StringTable.Decode(729301),
						StringTable.Decode(729320),
						StringTable.Decode(729337),
						StringTable.Decode(729370),
						StringTable.Decode(729700),
						StringTable.Decode(729727),
						StringTable.Decode(729778),
						StringTable.Decode(729819),
						StringTable.Decode(492901),
						StringTable.Decode(729836),
						StringTable.Decode(175247)
						#endregion Set1
					});

					checks.Add(StringTable.Decode(17179), new object[] {
						#region Set2
						StringTable.Decode(729849),
						StringTable.Decode(729872),
						StringTable.Decode(729895),
						StringTable.Decode(729904),
						StringTable.Decode(730220),
						StringTable.Decode(730259),
						StringTable.Decode(730314),
						StringTable.Decode(730359),
						StringTable.Decode(492901),
						StringTable.Decode(730374),
						StringTable.Decode(175247)
						#endregion Set2
					});
					#endregion Check Task
					if (presentation != null)
					{
						#region 2-1
						// matchCount carries over from slide 1 to slide 2. Tasks[1] needs both
						// slide 1 texts, while Tasks[0] needs all four; for example, 2 matches on
						// slide 1 plus 1 on slide 2 gives 3 and fails.
						if (presentation.Slides.Count >= 2)
						{
							int matchCount = 0;
							PPT.Slide slide = null;
							if (presentation.Slides[1].Shapes.Count == 2)
							{
								slide = presentation.Slides[1];
								if (slide.Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
								{
									if (slide.Shapes[1].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
									{
										if
										(
											String.Compare
											(
												slide.Shapes[1].TextFrame.TextRange.Text.Trim()
											,
												checks[StateHolder.AccessVersion][0].ToString(),
												true
											) == 0
										)
											matchCount++;
									}
								}
								if (slide.Shapes[2].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
								{
									if (slide.Shapes[2].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
									{
										if
										(
											String.Compare
											(
												slide.Shapes[2].TextFrame.TextRange.Text.Trim()
											,
												checks[StateHolder.AccessVersion][1].ToString(),
												true
											) == 0
										)
											matchCount++;
									}
								}
							}
							// matchCount can only reach 2 after slide was assigned, so slide is
							// not null here. The slide must also use the title layout.
							if (matchCount == 2)
							{
								if (slide.Layout == PPT.PpSlideLayout.ppLayoutTitle)
									DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
							}
							if (presentation.Slides[2].Shapes.Count == 2)
							{
								slide = presentation.Slides[2];
								if (slide.Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
								{
									if (slide.Shapes[1].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
									{
										if
										(
											String.Compare
											(
												slide.Shapes[1].TextFrame.TextRange.Text.Trim()
											,
												checks[StateHolder.AccessVersion][2].ToString(),
												true
											) == 0
										)
											matchCount++;
									}
								}
								if (slide.Shapes[2].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
								{
									if (slide.Shapes[2].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
									{
										// Three decoded substrings are removed from the trimmed
										// text before it is compared with entry [3], ignoring
										// case.
										if
										(
											String.Compare
											(
												slide.Shapes[2].TextFrame.TextRange.Text.Trim()
												.Replace(StringTable.Decode(20656), "")
												.Replace(StringTable.Decode(204112), "")
												.Replace(StringTable.Decode(204115), "")
											,
												checks[StateHolder.AccessVersion][3].ToString(),
												true
											) == 0
										)
											matchCount++;
									}
								}
							}
							if (matchCount == 4)
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
						}
						#endregion 2-1
						#region 2-2,2-3,2-4
						// smartArtRight keeps the right edge of the latest SmartArt seen and is
						// carried across shapes and slides. The picture check below compares
						// against whatever value it holds at that moment, which is 0 if no
						// SmartArt has been seen yet.
						float smartArtRight = 0; //오른쪽으로 치우쳐 있는지 알기위해서.
						foreach (PPT.Slide slide in presentation.Slides)
						{
							if (slide.Shapes.Count >= 2)
							{
								if (slide.Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
								{
									if (slide.Shapes[1].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
									{
										// A trimmed, case-sensitive match of the first shape's
										// text with entry [4] picks the slide for the grouping and
										// fill check; entry [5] picks the SmartArt slide.
										if
										(
											slide.Shapes[1].TextFrame.TextRange.Text.Trim().Equals(checks
											[StateHolder.AccessVersion][4].ToString())
										)
										{
											#region 2-2
											bool grouped = false;
											PPT.Shape targetShape = null;
											foreach (PPT.Shape shape in slide.Shapes)
											{
												#region Check Group
												// GroupItems throws for shapes that are not groups,
												// and the empty catch turns that into "not a group".
												// Any group on the slide ends the scan and denies
												// Tasks[2].
												try
												{
													if (shape.GroupItems.Count > 0)
													{
														grouped = true;
														break;
													}
												}
												catch { }
												#endregion Check Group
												// If several shapes carry either name, the last one
												// in collection order is kept.
												if
												(
													shape.Name.Equals(StringTable.Decode(730393))
												||
												shape.Name.Equals(StringTable.Decode(730416))
												)
													targetShape = shape;
											}
											if (!grouped && targetShape != null)
											{
												// Fill.ForeColor.RGB must equal 255 exactly; any
												// other value fails.
												if (targetShape.Fill.ForeColor.RGB == 255)
													DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
											}
											#endregion 2-2
										}
										else if
										(
											slide.Shapes[1].TextFrame.TextRange.Text.Trim().Equals(checks
											[StateHolder.AccessVersion][5].ToString())
										)
										{
											#region 2-4
											#region Task 7
											// Exactly one comment whose text equals entry [10],
											// ignoring case, gives Tasks[6].
											if (slide.Comments.Count == 1)
											{
												if
												(
													String.Compare(slide.Comments[1].Text, checks
												[StateHolder.AccessVersion][10].ToString(), true) == 0
												)
													DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[6].Grade = 1;
											}
											#endregion Task 7
											foreach (PPT.Shape shape in slide.Shapes)
											{
												if (shape.HasSmartArt == MsoTriState.msoTrue)
												{
													// Set before the layout tests, so the edge is
													// recorded even when this SmartArt fails them.
													smartArtRight = shape.Left + shape.Width;
													// The layout and quick-style names are compared
													// exactly against entries [6] and [7], and both must
													// match for Tasks[4].
													if
													(
														shape.SmartArt.Layout.Name == checks[StateHolder.AccessVersion][6].ToString()
													)
													{
														if
														(
															shape.SmartArt.QuickStyle.Name == checks[StateHolder.AccessVersion][7].ToString()
														)
															DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
													}
													#region Task 6
													// Searches top-level nodes and their direct children
													// for entry [9], ignoring case; deeper levels are
													// not visited. The break in the child loop leaves
													// only that loop, so the outer scan goes on, though
													// the grade is already set.
													try
													{
														for (int nodeIndex = 1; nodeIndex <= shape.SmartArt.Nodes.Count; nodeIndex++)
														{
															if (shape.SmartArt.Nodes[nodeIndex].TextFrame2.HasText == MsoTriState.msoTrue)
															{
																if
																(
																	String.Compare(shape.SmartArt.Nodes[nodeIndex].TextFrame2.TextRange.Text, checks
																[StateHolder.AccessVersion][9].ToString(), true) == 0
																)
																{
																	DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
																	break;
																}
															}
															if (shape.SmartArt.Nodes[nodeIndex].Nodes.Count > 0)
															{
																for (int childIndex = 1; childIndex <= shape.SmartArt.Nodes[nodeIndex].Nodes.Count; childIndex++)
																{
																	if (shape.SmartArt.Nodes[nodeIndex].Nodes[childIndex].TextFrame2.HasText == MsoTriState.msoTrue)
																	{
																		if
																		(
																			String.Compare(shape.SmartArt.Nodes[nodeIndex].Nodes[childIndex].TextFrame2.TextRange.Text, checks
																		[StateHolder.AccessVersion][9].ToString(), true) == 0
																		)
																		{
																			DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
																			break;
																		}
																	}
																}
															}
														}
													}
													catch { }
													#endregion Task 6
												}
												#region 2-3
												else
												{
													// A non-SmartArt shape whose name contains entry [8]
													// must be about 192 by 257 (each within 5) and start
													// right of smartArtRight. For example, a SmartArt at
													// Left 100 with Width 400 gives 500, so a shape at
													// Left 510 passes.
													if (shape.Name.Contains(checks[StateHolder.AccessVersion][8].ToString()))
													{
														if (Math.Abs(shape.Width - 192) < 5)
														{
															if (Math.Abs(shape.Height - 257) < 5)
															{
																if (shape.Left > smartArtRight) //오른쪽으로 치우침
																	DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
															}
														}
													}
												}
												#endregion 2-3
											}
											#endregion 2-4
										}
									}
								}
							}
						}
						#endregion 2-2,2-3,2-4
					}
					// Recounted even when presentation is null, from whatever task grades are
					// already present.
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
					foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
					{
						if (task.Grade > 0)
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
					}
					break;
				#endregion Two
				#region Three
				// Project 3 checks a slide-master shape's size and corner position, the last two
				// slides' titles, two text columns on slide 2, a picture's colour mode and size, a
				// 3-D column chart on the last slide and slide 1's single animation.
				case 3:
					#region Check Task
					checks = new Dictionary<string, object[]>();
					checks.Add(StringTable.Decode(1986), new object[] { "" });
					// Entry [0] is a name fragment for the master shape, [1] and [2] the titles of
					// the second-to-last and last slides, [3] a picture-name fragment and [4] the
					// animation's display name.
					checks.Add(StringTable.Decode(36425), new object[] {
						#region Set1
						StringTable.Decode(492901),
						StringTable.Decode(282371),
						StringTable.Decode(730437),
						StringTable.Decode(730460),
						StringTable.Decode(730483)
						#endregion Set1
					});
					checks.Add(StringTable.Decode(17179), new object[] {
						#region Set2
						StringTable.Decode(492901),
						StringTable.Decode(730492),
						StringTable.Decode(730509),
						StringTable.Decode(730460),
						StringTable.Decode(730483)
						#endregion Set2
					});
					#endregion Check Task
					if (presentation != null)
					{
						#region 2-1
						// Walks master shapes from last to first and stops at the first that
						// passes. The name must contain entry [0], the size must be within 2 of
						// 88.3 by 100.3, the top within 10 of 0, and the right edge within 20 of
						// the master width. For example, master width 960, Left 871 and Width 88.3
						// give a right edge of 959.3, a gap of 0.7.
						for (int shapeIndex = presentation.SlideMaster.Shapes.Count; shapeIndex >= 1; shapeIndex--)
						{
							if
							(
								presentation.SlideMaster.Shapes[shapeIndex].Name.Contains
								(
									checks[StateHolder.AccessVersion][0].ToString()
								)
							)
							{
								if (Math.Abs(presentation.SlideMaster.Shapes[shapeIndex].Width - 88.3) < 2f) //넓이
								{
									if (Math.Abs(presentation.SlideMaster.Shapes[shapeIndex].Height - 100.3) < 2f) //높이
									{
										float top = presentation.SlideMaster.Shapes[shapeIndex].Top;
										float right = presentation.SlideMaster.Shapes[shapeIndex].Left + presentation.SlideMaster.Shapes[shapeIndex].Width;
										if (top > -10 && top < 10) //상단이 0에 가까움
										{
											if (Math.Abs(right - presentation.SlideMaster.Width) < 20)
											{
												DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
												break;
											}
										}
									}
								}
							}
						}
						#endregion 2-1
						#region 2-2
						if (presentation.Slides.Count >= 2)
						{
							// With at least two slides, lastIndex - 1 stays at least 1. The last
							// slide needs two shapes with a title equal to entry [2], and the
							// slide before it needs four shapes with a title equal to entry [1].
							int lastIndex = presentation.Slides.Count;
							int matchCount = 0;
							if (presentation.Slides[lastIndex].Shapes.Count == 2)
							{
								if (presentation.Slides[lastIndex].Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
								{
									if (presentation.Slides[lastIndex].Shapes[1].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
									{
										if
										(
											presentation.Slides[lastIndex].Shapes[1].TextFrame.TextRange.Text.Trim().Equals(checks[StateHolder.AccessVersion][2].ToString())
										)
											matchCount++;
									}
								}
							}
							lastIndex--;
							if (presentation.Slides[lastIndex].Shapes.Count == 4)
							{
								if (presentation.Slides[lastIndex].Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
								{
									if (presentation.Slides[lastIndex].Shapes[1].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
									{
										if
										(
											presentation.Slides[lastIndex].Shapes[1].TextFrame.TextRange.Text.Trim().Equals(checks[StateHolder.AccessVersion][1].ToString())
										)
											matchCount++;
									}
								}
							}
							if (matchCount == 2)
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
							#endregion 2-2
							#region 2-3
							if (this.presentations != null)
							{
								if (this.presentations.Count > 0)
								{
									foreach (PPT.Presentation openPresentation in this.presentations)
									{
										// FullName is matched here without lowercasing, unlike the
										// selection at the top, so case matters.
										if
										(
											openPresentation.FullName.Contains
											(
												StringTable.Decode(730562)
											)
										)
										{
											// Closes the first other open presentation whose path
											// contains this text before checking columns; closing
											// mutates presentations, which is why the loop
											// breaks at once.
											openPresentation.Close();
											break;
										}
									}
								}
							}
							if (presentation.Slides.Count >= 2)
							{
								if (presentation.Slides[2].Shapes.Count >= 2)
								{
									// Any exception while reading the column count leaves Tasks[2]
									// unset.
									try
									{
										if (presentation.Slides[2].Shapes[2].TextFrame2.Column.Number == 2)
											DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
									}
									catch { }
								}
							}
							#endregion 2-3
							#region 2-5
							if (presentation.Slides.Count >= 3)
							{
								if (presentation.Slides[3].Shapes.Count >= 3)
								{
									// PictureFormat throws for non-picture shapes, and the
									// per-shape catch lets the scan go on. The name must contain
									// entry [3], the colour type must be automatic, and the size
									// must be within 5 of 384 by 256.
									foreach (PPT.Shape shape in presentation.Slides[3].Shapes)
									{
										try
										{
											if (shape.Name.Contains(checks[StateHolder.AccessVersion][3].ToString()))
											{
												if (shape.PictureFormat.ColorType == Microsoft.Office.Core.MsoPictureColorType.msoPictureAutomatic)
												{
													if (Math.Abs(shape.Width - 384) < 5)
													{
														if (Math.Abs(shape.Height - 256) < 5)
														{
															DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
															break;
														}
													}
												}
											}
										}
										catch { }
									}
								}
							}
							#endregion 2-5
							#region 2-6
							// Slides.Count is at least 2 here, so the last slide exists. Any chart
							// of type xl3DColumn on it gives Tasks[4].
							foreach (PPT.Shape shape in presentation.Slides[presentation.Slides.Count].Shapes)
							{
								if (shape.HasChart == MsoTriState.msoTrue)
								{
									if (shape.Chart.ChartType == Microsoft.Office.Core.XlChartType.xl3DColumn)
									{
										DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
										break;
									}
								}
							}
							#endregion 2-6
							#region 2-7
							// Slide 1's main sequence must hold exactly one effect, so a second
							// effect fails the check even when the first one matches.
							if (presentation.Slides[1].TimeLine.MainSequence.Count == 1)
							{
								if (presentation.Slides[1].TimeLine.MainSequence[1].DisplayName.Trim().Equals(checks[StateHolder.AccessVersion][4].ToString()))
								{
									if ((int)presentation.Slides[1].TimeLine.MainSequence[1].EffectType == 131)
										DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
								}
							}
							#endregion 2-7
						}
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
					foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
					{
						if (task.Grade > 0)
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
					}
					break;
				#endregion Three
				#region Four
				// Project 4 checks a picture bullet, a five-by-two table with last-row formatting,
				// the notes-master shapes, the notes orientation, and the size of the master's
				// background picture read from the saved package.
				case 4:
					#region Check Task
					checks = new Dictionary<string, object[]>();
					checks.Add(StringTable.Decode(1986), new object[] { "" });
					// Only entry [0] is read in this project, as a text that the bullet shape must
					// contain.
					checks.Add(StringTable.Decode(36425), new object[] {
						#region Set1
						StringTable.Decode(730585),
						"",
						""
						#endregion Set1
					});

					checks.Add(StringTable.Decode(17179),
					new object[]
					{
						#region Set2
						StringTable.Decode(730585),
						"",
						""
						#endregion Set2
					});
					#endregion Check Task
					// Set by the master background check, and used to decide whether the package
					// is unzipped for Tasks[3].
					bool hasPictureBackground = false;
					if (presentation != null)
					{
						#region 1-1
						// Slide 3 needs a shape whose text contains entry [0] and whose
						// paragraphs, from paragraph 1 to the end, have picture bullets. Any
						// exception while reading the bullet leaves Tasks[0] unset.
						if (presentation.Slides.Count >= 3)
							foreach (PPT.Shape shape in presentation.Slides[3].Shapes)
							{
								if (shape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
								{
									if (shape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
									{
										if
										(
											shape.TextFrame.TextRange.Text.Contains(checks[StateHolder.AccessVersion][0].ToString())
										)
										{
											try
											{
												if (shape.TextFrame.TextRange.Paragraphs(1, -1).ParagraphFormat.Bullet.Type == Microsoft.Office.Interop.PowerPoint.PpBulletType.ppBulletPicture)
													DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
											}
											catch { }
										}
									}
								}
							}
						#endregion 1-1
						#region 1-2 ~ 1-6
						// The first table on the last slide with 5 rows, 2 columns and LastRow
						// formatting gives Tasks[1], and the loop then stops.
						foreach (PPT.Shape shape in presentation.Slides[presentation.Slides.Count].Shapes)
						{
							if (shape.HasTable == Microsoft.Office.Core.MsoTriState.msoTrue)
							{
								if (shape.Table.Rows.Count == 5)
								{
									if (shape.Table.Columns.Count == 2)
									{
										if (shape.Table.LastRow)
										{
											DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
											break;
										}
									}
								}
							}
						}
						#endregion 1-2 ~ 1-6
						#region 2-1
						// Needs exactly four notes-master shapes, none of whose names contains
						// either decoded fragment.
						if (presentation.NotesMaster.Shapes.Count == 4)
						{
							bool placeholderFound = false;
							foreach (PPT.Shape shape in presentation.NotesMaster.Shapes)
							{
								if
								(
									shape.Name.Contains
									(
										StringTable.Decode(219985)
									) ||
									shape.Name.Contains
									(
										StringTable.Decode(219972)
									)
								)
								{
									placeholderFound = true;
									break;
								}
							}
							if (!placeholderFound)
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
						}
						#endregion 2-1
						#region 2-2
						// A picture fill earns no grade by itself; Tasks[3] depends on the
						// picture's size, which is checked below.
						if (presentation.SlideMaster.Background.Fill.Type == Microsoft.Office.Core.MsoFillType.msoFillPicture)
							hasPictureBackground = true;
						#endregion 2-2
						#region 2-3
						if (presentation.PageSetup.NotesOrientation == Microsoft.Office.Core.MsoOrientation.msoOrientationHorizontal)
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
						#endregion 2-3
						#region hasPictureBackground
						if (hasPictureBackground)
						{
							// The extract folder under StateHolder.OutputFolder is emptied by
							// deleting and recreating it. A failed delete, such as when the folder
							// does not exist yet, is ignored.
							string extractFolder = "";
							extractFolder =
								StateHolder.OutputFolder +
								StringTable.Decode(258113);
							try
							{
								Directory.Delete(extractFolder, true);
							}
							catch { }
							Directory.CreateDirectory(extractFolder);
							// Saved again so that the package on disk includes the current
							// background before it is unzipped.
							presentation.Save();
							DOMDocument relsDocument = null;
							IXMLDOMNode node = null;
							int i = 0;
							int j = 0;
							ZipArchive zip = new ZipArchive();
							if
							(
								zip.UnZipFile
								(
									presentation.FullName,
									extractFolder,
									true
								)
							)
							{
								if (DynamicCallSites.ImportDirectory(extractFolder))
								{
									relsDocument = DynamicCallSites.LoadXmlDocument(extractFolder + StringTable.Decode(730600));
									if (relsDocument != null)
									{
										// Walks each child element of the selected node. One
										// attribute gives the id, another the target's file name,
										// and a third, whose MaintenanceRunner.Mid(value, 6)
										// equals a decoded string, marks the wanted relationship.
										// The first child that yields both an id and a file ends
										// the walk.
										node = relsDocument.selectSingleNode(StringTable.Decode(118519));
										if (node != null)
										{
											string imageId = "";
											string imageFile = "";
											for (i = 0; i <= node.childNodes.length - 1; i++)
											{
												string id = "";
												string target = "";
												// Separate passes over the same attributes ensure
												// that the id and the target are known, whatever
												// order the attributes come in, before the third
												// pass tests the type.
												for (j = 0; j <= node.childNodes.get_item(i).attributes.length - 1; j++)
												{
													if (String.Compare(node.childNodes.get_item(i).attributes.get_item(j).nodeName, StringTable.Decode(26957), true) == 0)
														id = node.childNodes.get_item(i).attributes.get_item(j).nodeValue.ToString();
												}
												for (j = 0; j <= node.childNodes.get_item(i).attributes.length - 1; j++)
												{
													if (String.Compare(node.childNodes.get_item(i).attributes.get_item(j).nodeName, StringTable.Decode(321415), true) == 0)
														target = Path.GetFileName(node.childNodes.get_item(i).attributes.get_item(j).nodeValue.ToString());
												}
												for (j = 0; j <= node.childNodes.get_item(i).attributes.length - 1; j++)
												{
													if (String.Compare(node.childNodes.get_item(i).attributes.get_item(j).nodeName.ToString(), StringTable.Decode(321478), true) == 0)
													{
														if
														(
															String.Compare
															(
																MaintenanceRunner.Mid(node.childNodes.get_item(i).attributes.get_item(j).nodeValue.ToString(), 6),
																StringTable.Decode(360381),
																true
															) == 0
														)
														{
															imageId = id;
															imageFile = target;
															break;
														}
													}
												}
												if (imageId != "" && imageFile != "")
													break;
											}
											if (imageId != "")
											{
												if (imageFile != "")
												{
													relsDocument = null;
													node = null;
													relsDocument = DynamicCallSites.LoadXmlDocument(extractFolder + StringTable.Decode(730689));
													if (relsDocument != null)
													{
														node = relsDocument.selectSingleNode(StringTable.Decode(730756));
														if (node != null)
														{
															for (i = 0; i <= node.attributes.length - 1; i++)
															{
																if
																(
																	String.Compare(node.attributes.get_item(i).nodeName, StringTable.Decode(360587), true) == 0
																	&&
																	String.Compare(node.attributes.get_item(i).nodeValue.ToString(), imageId, true) == 0
																)
																{
																	break;
																}
															}
														}
													}
												}
											}
											// The picture is opened from the extracted media path
											// with WPF's BitmapImage. Its Width and Height are in
											// device-independent units, which equal pixels only at
											// 96 DPI, and they must be exactly 960 and 640.
											if (System.IO.File.Exists(extractFolder + StringTable.Decode(730853) + imageFile))
											{
												BitmapSource bitmap = new BitmapImage(new Uri(extractFolder + StringTable.Decode(730853) + imageFile));
												if (bitmap.Width == 960) //960
												{
													if (bitmap.Height == 640) //640
														DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
												}
												bitmap = null;
											}
										}
									}
								}
							}
						}
						#endregion hasPictureBackground
					}
					// Recounted outside the null check, as in every case except project 1.
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
					foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
					{
						if (task.Grade > 0)
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
					}
					break;
				#endregion Four
				#region Five
				// Project 5 checks a video's playback settings on the last slide, an animation on
				// slide 1, a SmartArt animation on slide 2 and its slide XML, slide show looping,
				// and the stacking order of two shapes on slide 6.
				case 5:
					#region Check Task
					checks = new Dictionary<string, object[]>();
					// Only the keys of these sets matter here; the checks below compare against
					// decoded strings and literals rather than table entries.
					checks.Add(StringTable.Decode(1986), new object[] { "" });
					checks.Add(StringTable.Decode(36425), new object[] {
						#region Set1
						""
						#endregion Set1
					});
					checks.Add(StringTable.Decode(17179),
					new object[]
					{
						#region Set2
						#endregion Set2
					});
					#endregion Check Task
					bool smartArtAnimated = false;
					if (presentation != null)
					{
						PPT.Slide slide = null;
						#region 1-1
						// Every nested test must pass for a single movie shape. The first such
						// shape earns Tasks[0] and stops the scan.
						slide = presentation.Slides[presentation.Slides.Count];
						foreach (PPT.Shape shape in slide.Shapes)
						{
							if (shape.Type == MsoShapeType.msoMedia)
							{
								if (shape.MediaType == Microsoft.Office.Interop.PowerPoint.PpMediaType.ppMediaTypeMovie)
								{
									if (shape.Name.ToLower() == StringTable.Decode(115618))
									{
										if (shape.AnimationSettings.AdvanceMode == PPT.PpAdvanceMode.ppAdvanceOnClick)
										{
											if ((int)shape.AnimationSettings.EntryEffect == 257)
											{
												if (shape.AnimationSettings.PlaySettings.HideWhileNotPlaying == Microsoft.Office.Core.MsoTriState.msoFalse)
												{
													if (shape.AnimationSettings.PlaySettings.LoopUntilStopped == Microsoft.Office.Core.MsoTriState.msoTrue)
													{
														if (shape.MediaFormat.StartPoint == 3000)
														{
															if (shape.MediaFormat.EndPoint == 5000)
															{
																DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
																break;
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
						#endregion 1-1
						#region 2-1
						slide = presentation.Slides[1];
						// Slide 1 must have exactly four shapes. The name comparison here is
						// exact, unlike the lowercased name compare used for the movie.
						if (slide.Shapes.Count == 4)
						{
							foreach (PPT.Shape shape in slide.Shapes)
							{
								if (shape.Name == StringTable.Decode(730874))
								{
									if ((int)shape.AnimationSettings.EntryEffect == 770)
									{
										if (shape.AnimationSettings.AdvanceMode == PPT.PpAdvanceMode.ppAdvanceOnTime)
										{
											DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
											break;
										}
									}
								}
							}
						}
						#endregion 2-1
						#region 2-2
						if (presentation.Slides.Count >= 2)
						{
							slide = presentation.Slides[2];
							if (slide.Shapes.Count == 4)
							{
								foreach (PPT.Shape shape in slide.Shapes)
								{
									// smartArtAnimated only gates the XML check below; this step
									// grants no task on its own.
									if (shape.HasSmartArt == MsoTriState.msoTrue)
									{
										if ((int)shape.AnimationSettings.EntryEffect == 3332)
										{
											if (shape.AnimationSettings.AdvanceMode == PPT.PpAdvanceMode.ppAdvanceOnClick)
											{
												smartArtAnimated = true;
												break;
											}
										}
									}
								}
							}
						}
						#endregion 2-2
						#region 2-3
						// Looping together with manual advance gives Tasks[3]; either setting
						// alone does not.
						if (presentation.SlideShowSettings.LoopUntilStopped == Microsoft.Office.Core.MsoTriState.msoTrue)
						{
							if (presentation.SlideShowSettings.AdvanceMode == PPT.PpSlideShowAdvanceMode.ppSlideShowManualAdvance)
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
						}
						#endregion 2-3
						#region 2-4
						if (presentation.Slides.Count >= 6)
						{
							slide = presentation.Slides[6];
							try
							{
								// A lower ZOrderPosition means the shape sits further back, so the
								// first named shape must be behind the second. Indexing Shapes by
								// a name that is absent throws, and the catch leaves Tasks[4]
								// unset.
								if
								(
									slide.Shapes[StringTable.Decode(730897)].ZOrderPosition
								<
									slide.Shapes[StringTable.Decode(730908)].ZOrderPosition
								)
									DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
							}
							catch { }
						}
						#endregion 2-4
						#region 2-5
						if (smartArtAnimated)
						{
							try
							{
								// Same extract-folder reset and save as in project 4, so the
								// unzipped slide XML reflects the current file.
								string extractFolder = "";
								extractFolder =
									StateHolder.OutputFolder +
									StringTable.Decode(258113);
								try
								{
									Directory.Delete(extractFolder, true);
								}
								catch { }
								Directory.CreateDirectory(extractFolder);
								presentation.Save();
								DOMDocument slideDocument = null;
								IXMLDOMNode node = null;
								ZipArchive zip = new ZipArchive();
								if
								(
									zip.UnZipFile
									(
										presentation.FullName,
										extractFolder,
										true
									)
								)
								{
									if (DynamicCallSites.ImportDirectory(extractFolder))
									{
										slideDocument = DynamicCallSites.LoadXmlDocument(extractFolder + StringTable.Decode(730913));
										if (slideDocument != null)
										{
											node = slideDocument.selectSingleNode(StringTable.Decode(730956));
											if (node != null)
											{
												node = node.selectSingleNode(StringTable.Decode(731063));
												if (node != null)
												{
													// paragraphs is selected relative to the node before
													// node is reassigned to its child on the next line;
													// swapping those two lines would search a different
													// element.
													IXMLDOMNodeList paragraphs = null;
													paragraphs = node.selectNodes(StringTable.Decode(731174));
													node = node.selectSingleNode(StringTable.Decode(731263));
													if (node != null && paragraphs != null)
													{
														// Needs more than one paragraph, plus the attribute
														// value read by DynamicCallSites.GetNodeValue equal
														// to a decoded string. Any failure in this block is
														// swallowed by the outer catch, leaving Tasks[2]
														// unset.
														if (paragraphs.length > 1)
														{
															if
															(
																DynamicCallSites.GetNodeValue
																(
																	node,
																	StringTable.Decode(731368),
																	StringTable.Decode(731379)
																)
																==
																StringTable.Decode(118619)
															)
															{
																DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
															}
														}
													}
												}
											}
										}
									}
								}
							}
							catch { }
						}
						#endregion 2-5
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
					foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
					{
						if (task.Grade > 0)
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
					}
					break;
				#endregion Five
				#region Six
				// Project 6 checks a hidden slide 2, a single named section, a comment on slide 4,
				// a greyscale picture on slide 3 and a document property value.
				case 6:
					#region Check Task
					checks = new Dictionary<string, object[]>();
					checks.Add(StringTable.Decode(1986), new object[] { "" });
					checks.Add(StringTable.Decode(36425), new object[] {
						#region Set1
						StringTable.Decode(731386),
						StringTable.Decode(731417),
						StringTable.Decode(731440)
						#endregion Set1
					});
					checks.Add(StringTable.Decode(17179), new object[] {
						#region Set2
						StringTable.Decode(440438),
						StringTable.Decode(731509),
						StringTable.Decode(731548)
						#endregion Set2
					});
					#endregion Check Task
					if
					(
						presentation != null
					)
					{
						#region 1-1
						if (presentation.Slides.Count >= 2)
						{
							if (presentation.Slides[2].SlideShowTransition.Hidden == Microsoft.Office.Core.MsoTriState.msoTrue)
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
						}
						#endregion 1-1
						#region 1-2
						// Needs exactly one section, named exactly like entry [0], including case.
						if (presentation.SectionProperties.Count == 1)
						{
							if
							(
								presentation.SectionProperties.Name(1).Equals
								(
									checks[StateHolder.AccessVersion][0].ToString()
								)
							)
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
						}
						#endregion 1-2
						#region 1-3
						if (presentation.Slides.Count >= 4)
						{
							// Only the first comment on slide 4 is compared, trimmed and ignoring
							// case.
							if (presentation.Slides[4].Comments.Count > 0)
							{
								if
								(
									String.Compare(presentation.Slides[4].Comments[1].Text.Trim(), checks[StateHolder.AccessVersion][1].ToString(), true) == 0
								)
									DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
							}
						}
						#endregion 1-3
						#region 1-4
						if (presentation.Slides.Count >= 3)
						{
							if (presentation.Slides[3].Shapes.Count > 0)
							{
								foreach (PPT.Shape shape in presentation.Slides[3].Shapes)
								{
									// Only the first shape with that name is judged; the loop
									// breaks after it whether or not it is greyscale.
									if (shape.Name == StringTable.Decode(731621))
									{
										if (shape.PictureFormat.ColorType == Microsoft.Office.Core.MsoPictureColorType.msoPictureGrayscale)
											DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
										break;
									}
								}
							}
						}
						#endregion 1-4
						#region 1-5
						// On a null result Tasks[4] is left alone; otherwise the value's string
						// form is compared with entry [2], ignoring case.
						object propertyValue = DynamicCallSites.GetDocumentProperty(presentation, StringTable.Decode(27643));
						if (propertyValue != null)
						{
							if
							(
								String.Compare(propertyValue.ToString(), checks[StateHolder.AccessVersion][2].ToString(), true) == 0
							)
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
						}
						#endregion 1-5
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
					foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
					{
						if (task.Grade > 0)
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
					}
					break;
				#endregion Six
				#region Seven
				// Project 7 checks section order, that one text is gone from a 14-slide deck, and
				// three pairs of content features found anywhere in the slides.
				case 7:
					#region Check Task
					checks = new Dictionary<string, object[]>();
					checks.Add(StringTable.Decode(1986), new object[] { "" });
					// Entries: [0] and [1] are section names, [2] and [3] the text that must be
					// present and the text that must be absent, and [4] and [5] texts sought in
					// the content scan.
					checks.Add(StringTable.Decode(36425), new object[] {
						#region Set1
						StringTable.Decode(731640),
						StringTable.Decode(178340),
						StringTable.Decode(731657),
						StringTable.Decode(328237),
						StringTable.Decode(731752),
						StringTable.Decode(731807)
						#endregion Set1
					});
					checks.Add(StringTable.Decode(17179), new object[] {
						#region Set2
						StringTable.Decode(731640),
						StringTable.Decode(178340),
						StringTable.Decode(731864),
						StringTable.Decode(421622),
						StringTable.Decode(731945),
						StringTable.Decode(732000)
						#endregion Set2
					});
					#endregion Check Task
					if (presentation != null)
					{
						#region 1-1
						// Looks for a section named entry [0] whose immediately preceding section
						// is named entry [1]; names are compared exactly.
						if (presentation.SectionProperties.Count > 0)
						{
							for (int sectionIndex = 1; sectionIndex <= presentation.SectionProperties.Count; sectionIndex++)
							{
								if
								(
									presentation.SectionProperties.Name(sectionIndex).Equals
									(
										checks[StateHolder.AccessVersion][0].ToString()
									)
								)
								{
									// sectionIndex - 1 >= 1 means the matching section must be at
									// position 2 or later, so it always has a preceding section
									// to compare.
									if (sectionIndex - 1 >= 1)
									{
										if
										(
											presentation.SectionProperties.Name(sectionIndex - 1).Equals
											(
												checks[StateHolder.AccessVersion][1].ToString()
											)
										)
										{
											DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
											break;
										}
									}
								}
							}
						}
						#endregion 1-1
						#region 2-1
						// The deck must have exactly 14 slides, and slide 2 four shapes, one with
						// text exactly equal to entry [2]. Every slide is then scanned for a shape
						// whose text equals entry [3], and Tasks[1] is given only if none is
						// found. Either outcome breaks the loop, so only the first matching shape
						// on slide 2 counts.
						if (presentation.Slides.Count == 14)
						{
							if (presentation.Slides[2].Shapes.Count == 4)
							{
								foreach (PPT.Shape shape in presentation.Slides[2].Shapes)
								{
									if (shape.HasTextFrame == MsoTriState.msoTrue)
									{
										if (shape.TextFrame.HasText == MsoTriState.msoTrue)
										{
											if (shape.TextFrame.TextRange.Text.Equals(checks[StateHolder.AccessVersion][2].ToString()))
											{
												bool textAbsent = true;
												for (int otherSlideIndex = 1; otherSlideIndex <= presentation.Slides.Count; otherSlideIndex++)
												{
													foreach (PPT.Shape otherShape in presentation.Slides[otherSlideIndex].Shapes)
													{
														if (otherShape.HasTextFrame == MsoTriState.msoTrue)
														{
															if (otherShape.TextFrame.HasText == MsoTriState.msoTrue)
															{
																if (otherShape.TextFrame.TextRange.Text.Equals(checks[StateHolder.AccessVersion][3].ToString()))
																	textAbsent = false;
															}
														}
													}
												}
												if (!textAbsent)
													break;
												else
												{
													DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
													break;
												}
											}
										}
									}
								}
							}
						}
						#endregion 2-1
						#region 2-2
						// Each flag, once true, stays true for the rest of the scan, and its test
						// is skipped from then on. The continue after a text or freeform match
						// moves on to the next shape, so one shape sets at most one of those
						// flags; the SmartArt and chart tests have no continue.
						bool hasTitleText;
						bool hasFreeform;
						bool hasNoticeText;
						bool hasReversedSmartArt;
						bool hasHeadingText;
						bool hasChartWithoutLegend;
						hasTitleText = false;
						hasFreeform = false;
						hasNoticeText = false;
						hasReversedSmartArt = false;
						hasHeadingText = false;
						hasChartWithoutLegend = false;
						for (int slideIndex = 1; slideIndex <= presentation.Slides.Count; slideIndex++)
						{
							foreach (PPT.Shape shape in presentation.Slides[slideIndex].Shapes)
							{
								if (!hasTitleText)
								{
									if (shape.HasTextFrame == MsoTriState.msoTrue)
									{
										if (shape.TextFrame.HasText == MsoTriState.msoTrue)
										{
											if (shape.TextFrame.TextRange.Text.Equals(checks[StateHolder.AccessVersion][2].ToString()))
											{
												hasTitleText = true;
												continue;
											}
										}
									}
								}
								if (!hasFreeform)
								{
									if (shape.Type == MsoShapeType.msoFreeform)
									{
										// A freeform counts only when it has more than 80 nodes.
										if (shape.Nodes.Count > 80)
										{
											hasFreeform = true;
											continue;
										}
									}
								}
								if (!hasNoticeText)
								{
									if (shape.HasTextFrame == MsoTriState.msoTrue)
									{
										if (shape.TextFrame.HasText == MsoTriState.msoTrue)
										{
											if (shape.TextFrame.TextRange.Text.Trim().Equals(checks[StateHolder.AccessVersion][4].ToString()))
											{
												hasNoticeText = true;
												continue;
											}
										}
									}
								}
								if (!hasReversedSmartArt)
								{
									if (shape.HasSmartArt == MsoTriState.msoTrue)
									{
										if (shape.SmartArt.Reverse == MsoTriState.msoTrue)
											hasReversedSmartArt = true;
									}
								}
								if (!hasHeadingText)
								{
									if (shape.HasTextFrame == MsoTriState.msoTrue)
									{
										if (shape.TextFrame.HasText == MsoTriState.msoTrue)
										{
											if (shape.TextFrame.TextRange.Text.Trim().Equals(checks[StateHolder.AccessVersion][5].ToString()))
											{
												hasHeadingText = true;
												continue;
											}
										}
									}
								}
								if (!hasChartWithoutLegend)
								{
									// The chart test counts only on slides with more than two
									// shapes, and it needs HasLegend to be false.
									if (presentation.Slides[slideIndex].Shapes.Count > 2)
									{
										if (shape.HasChart == MsoTriState.msoTrue)
										{
											if (shape.Chart.HasLegend == false)
												hasChartWithoutLegend = true;
										}
									}
								}
								if
								(
									hasTitleText
									&&
									hasFreeform
									&&
									hasNoticeText
									&&
									hasReversedSmartArt
									&&
									hasHeadingText
									&&
									hasChartWithoutLegend
								)
									break;
							}
							// Pairs are checked after every slide, so each task is granted as soon
							// as both of its features have turned up, even on different slides.
							// For example, the title text on slide 3 and a freeform on slide 9
							// grant Tasks[2] after slide 9.
							if (hasTitleText && hasFreeform)
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
							if (hasNoticeText && hasReversedSmartArt)
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
							if (hasHeadingText && hasChartWithoutLegend)
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
							// Once all six flags hold, the slide loop ends early; the pair grants
							// above have already run for this slide.
							if (hasTitleText && hasFreeform && hasNoticeText && hasReversedSmartArt && hasHeadingText && hasChartWithoutLegend)
								break;
						}
						#endregion 2-2
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
					foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks)
					{
						if (task.Grade > 0)
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
					}
					break;
					#endregion Seven
			}
			#endregion First
			// Returns 0 whenever the method completes; the grades themselves are read from
			// DynamicBinder.Entries.
			return 0;
		}
	}
}
