/*
 * Grades an open PowerPoint presentation and passes the result to ResultReporter.Report. The test
 * depends on StateHolder.AccessVersion and on four check flags. It either reads shape properties
 * through the live PowerPoint objects, or saves and closes the file, unpacks it with
 * DynamicCallSites and scores attributes in its XML. The PowerPoint path reports any score,
 * including 0. The XML path reports only a full match.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using MSXML;
using System;
using System.IO;
using System.Threading;
using Validation;

namespace Validation
{
	internal partial class SlideChecker
	{
		/// <summary>
		/// Returns 1 only when ResultReporter.Report returns true, and 0 on every other path. The
		/// taskId is passed through to the report unchanged.
		/// </summary>
		public static int RunValidation(int taskId)
		{
			string workFolder = "";
			// The work folder is emptied by deleting and recreating it, and both errors are
			// swallowed. Later steps therefore run against whatever folder exists afterwards.
			workFolder = string.Concat(StateHolder.OutputFolder, StringTable.Decode(258113));
			MaintenanceRunner.PrepareFolder(workFolder);
			try
			{
				Directory.Delete(workFolder, true);
			}
			catch
			{
			}
			try
			{
				Directory.CreateDirectory(workFolder);
			}
			catch
			{
			}
			int score = 0;
			int index = 0;
			int slideCount = 0;
			DOMDocument document = null;
			IXMLDOMNode rootNode = null;
			// With no open presentation, nothing is checked and the method returns 0.
			if (SlideColorizer.PowerPointApp.Presentations.Count > 0)
			{
				if (SlideColorizer.Presentation != null)
				{
					if (StateHolder.AccessVersion == StringTable.Decode(17179))
					{
						if (SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled || ShadowCheckEnabled)
						{
							// If the fourth shape on slide 1 already has msoShadow26, score
							// becomes 1 and the package path is skipped. Control then reaches the
							// report near the end with score 1.
							if (SlideColorizer.Presentation.Slides[1].Shapes[4].Shadow.Type == MsoShadowType.msoShadow26)
							{
								score++;
							}
							if (score == 0)
							{
								// The presentation is saved before it is closed so that the file
								// on disk holds the current edits. The one-second sleep and
								// MemoryCleaner.Refresh come before extraction, after PowerPoint
								// has quit.
								SlideColorizer.Presentation.Save();
								string fullName = SlideColorizer.Presentation.FullName;
								slideCount = SlideColorizer.Presentation.Slides.Count;
								SlideColorizer.Presentation.Close();
								SlideColorizer.PowerPointApp.Quit();
								SlideColorizer.Presentation = null;
								SlideColorizer.Presentation = null;
								Thread.Sleep(1000);
								MemoryCleaner.Refresh();
								// The package is scored only when extraction succeeds and
								// Batch.Status is 1. Otherwise control falls out with Presentation
								// set to null, and the null check below returns 0.
								if (DynamicCallSites.ExtractPackage(fullName, workFolder) && DynamicCallSites.Batch.Status == 1)
								{
									document = DynamicCallSites.LoadXmlDocument(workFolder + StringTable.Decode(1153960));
									if (document == null)
									{
										return 0;
									}
									rootNode = document.selectSingleNode(StringTable.Decode(1162170));
									if (rootNode == null)
									{
										return 0;
									}
									score = 0;
									index = 0;
									// Scans the root's children for the first element whose name
									// and key attribute match. Up to seven attribute tests then
									// run on that element, and the loop stops after it whether or
									// not the last test passes.
									while (index <= rootNode.childNodes.length - 1)
									{
										if (rootNode.childNodes.get_item(index).nodeName == StringTable.Decode(1162213))
										{
											if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1162222), StringTable.Decode(369209)) == StringTable.Decode(1164747))
											{
												if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1164790), StringTable.Decode(1164851)) == StringTable.Decode(1164866))
												{
													score++;
												}
												if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1164790), StringTable.Decode(1164877)) == StringTable.Decode(1164886))
												{
													score++;
												}
												if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1164790), StringTable.Decode(1899)) == StringTable.Decode(1164897))
												{
													score++;
												}
												if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1164790), StringTable.Decode(1164914)) == StringTable.Decode(1164923))
												{
													score++;
												}
												if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1164790), StringTable.Decode(1164926)) == StringTable.Decode(16172))
												{
													score++;
												}
												if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1164951), StringTable.Decode(360770)) == StringTable.Decode(22448))
												{
													score++;
												}
												// The seventh test adds its point only when it
												// matches. Both outcomes end the scan, so at most
												// one element is scored.
												if (!(DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1165032), StringTable.Decode(360770)) == StringTable.Decode(1165129)))
												{
													break;
												}
												score++;
												break;
											}
										}
										index++;
									}
									// Only a full 7 of 7 counts, and it is reported as score 1.
									// The report text is twice the slide count plus one: 3 slides
									// give 3 + 1 + 3 = "7".
									if (score == 7)
									{
										score = 1;
										if (ResultReporter.Report(taskId, score, (slideCount + score + slideCount).ToString().Trim()))
										{
											return 1;
										}
									}
									return 0;
								}
							}
						}
						else if (SlideColorizer.Presentation.Slides[1].Shapes[4].Shadow.Type == MsoShadowType.msoShadow10)
						{
							score++;
						}
					}
					else if (SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled || ShadowCheckEnabled)
					{
						// This branch guards the shadow read with try/catch, so a missing shape
						// leaves score at 0 and leads into the package path. The matching read in
						// the first branch has no guard.
						try
						{
							if (SlideColorizer.Presentation.Slides[1].Shapes[4].Shadow.Type == MsoShadowType.msoShadow26)
							{
								score++;
							}
						}
						catch
						{
						}
						if (score == 0)
						{
							SlideColorizer.Presentation.Save();
							string fullName = SlideColorizer.Presentation.FullName;
							slideCount = SlideColorizer.Presentation.Slides.Count;
							SlideColorizer.Presentation.Close();
							SlideColorizer.PowerPointApp.Quit();
							SlideColorizer.Presentation = null;
							SlideColorizer.Presentation = null;
							Thread.Sleep(1000);
							MemoryCleaner.Refresh();
							if (DynamicCallSites.ExtractPackage(fullName, workFolder) && DynamicCallSites.Batch.Status == 1)
							{
								document = DynamicCallSites.LoadXmlDocument(workFolder + StringTable.Decode(1153960));
								if (document == null)
								{
									return 0;
								}
								rootNode = document.selectSingleNode(StringTable.Decode(1162170));
								if (rootNode == null)
								{
									return 0;
								}
								score = 0;
								for (index = 0; index <= rootNode.childNodes.length - 1; index++)
								{
									if (rootNode.childNodes.get_item(index).nodeName == StringTable.Decode(1162213))
									{
										// Apart from this key attribute value, the scoring here
										// matches the first branch's loop, including the seven
										// tests and the single-element limit.
										if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1162222), StringTable.Decode(369209)) == StringTable.Decode(1037746))
										{
											if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1164790), StringTable.Decode(1164851)) == StringTable.Decode(1164866))
											{
												score++;
											}
											if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1164790), StringTable.Decode(1164877)) == StringTable.Decode(1164886))
											{
												score++;
											}
											if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1164790), StringTable.Decode(1899)) == StringTable.Decode(1164897))
											{
												score++;
											}
											if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1164790), StringTable.Decode(1164914)) == StringTable.Decode(1164923))
											{
												score++;
											}
											if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1164790), StringTable.Decode(1164926)) == StringTable.Decode(16172))
											{
												score++;
											}
											if (DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1164951), StringTable.Decode(360770)) == StringTable.Decode(22448))
											{
												score++;
											}
											if (!(DynamicCallSites.GetNodeValue(rootNode.childNodes.get_item(index), StringTable.Decode(1165032), StringTable.Decode(360770)) == StringTable.Decode(1165129)))
											{
												break;
											}
											score++;
											break;
										}
									}
								}
								if (score == 7)
								{
									score = 1;
									if (ResultReporter.Report(taskId, score, (slideCount + score + slideCount).ToString().Trim()))
									{
										return 1;
									}
								}
								return 0;
							}
						}
					}
					else
					{
						// PowerPoint shape collections are 1-based, so index runs from 1 to Count
						// inclusive. The first autoshape that is a 24-point star with msoShadow10
						// scores 1 and ends the search.
						index = 1;
						while (index <= SlideColorizer.Presentation.Slides[1].Shapes.Count)
						{
							if (SlideColorizer.Presentation.Slides[1].Shapes[index].Type == MsoShapeType.msoAutoShape && SlideColorizer.Presentation.Slides[1].Shapes[index].AutoShapeType == MsoAutoShapeType.msoShape24pointStar && SlideColorizer.Presentation.Slides[1].Shapes[index].Shadow.Type == MsoShadowType.msoShadow10)
							{
								score++;
								break;
							}
							index++;
						}
					}
					// After the package path has run, Presentation is null, and this check returns
					// 0 rather than dereferencing it.
					if (SlideColorizer.Presentation == null)
					{
						return 0;
					}
					// Score can be 0 or 1 here. The report text is twice the slide count plus the
					// score: 4 slides with score 1 give "9".
					if (ResultReporter.Report(taskId, score, (SlideColorizer.Presentation.Slides.Count + score + SlideColorizer.Presentation.Slides.Count).ToString().Trim()))
					{
						return 1;
					}
				}
			}
			return 0;
		}
	}
}
