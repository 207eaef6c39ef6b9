/*
 * Makes sure the expected presentation under StateHolder.DatabasePath is open in PowerPoint,
 * reusing a running instance or relaunching one, and then scores it. It inspects document
 * properties, a pending print job, every slide and its shapes, and the slide and title masters,
 * adding one to the score and recording a numbered finding for each condition met. Each check sits
 * in its own try with an empty catch, so a COM error only leaves that finding unrecorded. The
 * slide loop fills three counters that later checks compare with the slide count, so the loop must
 * run first. The score then goes to ResultReporter.Report; its outcome decides whether a stored
 * score is returned or a print is started.
 */
namespace Validation
{
	using PowerPoint = Microsoft.Office.Interop.PowerPoint;

	using Office = Microsoft.Office.Core;

	internal partial class SlideChecker
	{
		/// <summary>
		/// Returns the number of conditions met, or the stored entry score when
		/// ResultReporter.Report accepts the result; testId tags every recorded finding.
		/// </summary>
		public static int AuditPresentation(int testId)
		{
			// Set only when finding 27 passes; it decides whether the fallback print at the end
			// runs.
			bool printed = false;
			int score = 0;
			// These three counters add one per qualifying slide and are later compared with
			// Slides.Count, so a slide in any layout other than the four handled below makes the
			// totals fall short.
			int slideNumberCount = 0;
			int footerCount = 0;
			int transitionCount = 0;

			// The match result is discarded and any exception is swallowed; the call is made
			// before PrintJob.FinishPrint is used further down.
			try { bool printerMatched = PrintJob.MatchPrinter(StringTable.Decode(1192617)); } catch { }

			if (SlideColorizer.PowerPointApp != null)
			{
				// Attaching to ActivePresentation throws when the running instance has no
				// presentation open, which falls through to the relaunch path.
				try { SlideColorizer.Presentation = ((PowerPoint._Application)SlideColorizer.PowerPointApp).ActivePresentation; }

				catch
				{
					// The process is closed and PowerPoint relaunched before reopening the
					// expected file; the Open arguments ask for read-only, not untitled, and with
					// a window.
					bool processClosed = MaintenanceRunner.CloseProcess(StringTable.Decode(714049));
					SlideColorizer.LaunchPowerPoint();
					SlideColorizer.Presentation = unchecked(((PowerPoint._Application)SlideColorizer.PowerPointApp).Presentations.Open(StateHolder.DatabasePath + StringTable.Decode(1192638), Office.MsoTriState.msoTrue, Office.MsoTriState.msoFalse, Office.MsoTriState.msoTrue));
				}
			}

			else
			{
				// No application instance exists yet, so one is launched and the expected file
				// opened the same way as in the recovery path.
				SlideColorizer.LaunchPowerPoint();
				SlideColorizer.Presentation = unchecked(((PowerPoint._Application)SlideColorizer.PowerPointApp).Presentations.Open(StateHolder.DatabasePath + StringTable.Decode(1192638), Office.MsoTriState.msoTrue, Office.MsoTriState.msoFalse, Office.MsoTriState.msoTrue));
			}

			// The refresh, pause and second refresh happen before any property is read.
			MemoryCleaner.Refresh();
			MaintenanceRunner.Wait(500);
			MemoryCleaner.Refresh();

			// Exact, case-sensitive path match; finding 28 is nested here, so it can only score
			// when the expected file is the one open.
			if (((PowerPoint._Presentation)SlideColorizer.Presentation).FullName == StateHolder.DatabasePath + StringTable.Decode(1192638))
			{
				score++;
				Diagnostics2.FindingRecorder.Record(testId, 1, true);

				// Saved is msoTrue when there are no unsaved changes.
				if (((PowerPoint._Presentation)SlideColorizer.Presentation).Saved == Office.MsoTriState.msoTrue)
				{
					score++;
					Diagnostics2.FindingRecorder.Record(testId, 28, true);
				}
			}

			try
			{
				// SlideShowWindow throws when no slide show is running, which also skips the
				// window-closing calls below.
				if (((PowerPoint._Presentation)SlideColorizer.Presentation).SlideShowWindow.View.AdvanceMode == PowerPoint.PpSlideShowAdvanceMode.ppSlideShowRehearseNewTimings)
				{
					score++;
					Diagnostics2.FindingRecorder.Record(testId, 30, true);
				}

				// Sends message 16 to the slide show window, waits, then sends the same message to
				// the top-level window whose title matches the decoded string; a null class name
				// lets FindWindow match any window class.
				NativeMethods.SendMessage(((PowerPoint._Presentation)SlideColorizer.Presentation).SlideShowWindow.HWND, 16, 0, 0);
				MaintenanceRunner.Wait(1000);
				int closeResult = NativeMethods.SendMessage(NativeMethods.FindWindow(null, StringTable.Decode(1192699)), 16, 0, 0);
			}

			catch { }

			try
			{
				// Passes only with exactly two windows, and either one at zoom 100 is enough.
				if (((PowerPoint._Presentation)SlideColorizer.Presentation).Windows.Count == 2)
				{
					if (((PowerPoint._Presentation)SlideColorizer.Presentation).Windows[2].View.Zoom == 100 || ((PowerPoint._Presentation)SlideColorizer.Presentation).Windows[1].View.Zoom == 100)
					{
						score++;
						Diagnostics2.FindingRecorder.Record(testId, 23, true);
					}
				}
			}

			catch { }

			try
			{
				if (((PowerPoint._Presentation)SlideColorizer.Presentation).PrintOptions.PrintColorType == PowerPoint.PpPrintColorType.ppPrintBlackAndWhite)
				{
					score++;
					Diagnostics2.FindingRecorder.Record(testId, 26, true);
				}
			}

			catch { }

			try
			{
				// FinishPrint runs before PendingContext is read; if the context or its printer
				// name is null the catch skips finding 27.
				PrintJob.FinishPrint(true);

				if (PrintJob.PendingContext.PrinterName.Contains(StringTable.Decode(92486)))
				{
					// The printed page count must equal the slide count, for example 6 pages for a
					// 6-slide deck.
					if (PrintJob.PendingContext.PageCount == ((PowerPoint._Presentation)SlideColorizer.Presentation).Slides.Count)
					{
						score++;
						Diagnostics2.FindingRecorder.Record(testId, 27, true);
						printed = true;
					}
				}
			}

			catch { }

			try
			{
				// Reads through the application's ActivePresentation rather than
				// SlideColorizer.Presentation, and both the animation and advance conditions must
				// hold.
				if (((PowerPoint._Presentation)((PowerPoint._Application)SlideColorizer.PowerPointApp).ActivePresentation).SlideShowSettings.ShowWithAnimation == Office.MsoTriState.msoFalse)
				{
					if (((PowerPoint._Presentation)((PowerPoint._Application)SlideColorizer.PowerPointApp).ActivePresentation).SlideShowSettings.AdvanceMode == PowerPoint.PpSlideShowAdvanceMode.ppSlideShowManualAdvance)
					{
						score++;
						Diagnostics2.FindingRecorder.Record(testId, 24, true);
					}
				}
			}

			catch { }

			try
			{
				// Either of two template names is accepted; the comparison is exact.
				if (((PowerPoint._Presentation)SlideColorizer.Presentation).TemplateName == StringTable.Decode(1192740) || ((PowerPoint._Presentation)SlideColorizer.Presentation).TemplateName == StringTable.Decode(1192749))
				{
					score++;
					Diagnostics2.FindingRecorder.Record(testId, 2, true);
				}
			}

			catch { }

			try
			{
				if (((PowerPoint._Presentation)SlideColorizer.Presentation).PageSetup.SlideSize == PowerPoint.PpSlideSizeType.ppSlideSize35MM)
				{
					score++;
					Diagnostics2.FindingRecorder.Record(testId, 3, true);
				}
			}

			catch { }

			try
			{
				if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(1192760)))
				{
					// 36000000000 ticks of 100 ns each is 3600 seconds, so the file must have been
					// created within one hour before or after MaintenanceRunner.CurrentDate.
					if (System.Math.Abs(System.IO.File.GetCreationTime(StateHolder.DatabasePath + StringTable.Decode(1192760)).Ticks - MaintenanceRunner.CurrentDate().Ticks) <= 36000000000L)
					{
						score++;
						Diagnostics2.FindingRecorder.Record(testId, 29, true);
					}
				}
			}

			catch { }

			try
			{
				// The counters are reset here so the totals reflect only this pass over the
				// slides.
				slideNumberCount = 0;
				footerCount = 0;
				transitionCount = 0;

				// The outer try ends the loop if enumeration itself fails, while the inner try per
				// slide lets a failure on one slide skip only the rest of that slide.
				foreach (PowerPoint.Slide slide in ((PowerPoint._Presentation)SlideColorizer.Presentation).Slides)
				{
					try
					{
						// Findings inside this block are recorded per slide, so several qualifying
						// title-only slides each add to the score.
						if (((PowerPoint._Slide)slide).Layout == PowerPoint.PpSlideLayout.ppLayoutTitleOnly)
						{
							try
							{
								if (((PowerPoint._Slide)slide).HeadersFooters.SlideNumber.Visible == Office.MsoTriState.msoTrue)
								{
									slideNumberCount++;
								}
							}

							catch { }

							try
							{
								if (((PowerPoint._Slide)slide).HeadersFooters.Footer.Visible == Office.MsoTriState.msoTrue)
								{
									if (((PowerPoint._Slide)slide).HeadersFooters.Footer.Text.ToLower() == StringTable.Decode(1192803) || ((PowerPoint._Slide)slide).HeadersFooters.Footer.Text.ToLower() == StringTable.Decode(1192854))
									{
										footerCount++;
									}
								}
							}

							catch { }

							try
							{
								if (((PowerPoint._Slide)slide).HasNotesPage == Office.MsoTriState.msoTrue)
								{
									// Reads the notes page's second shape; a slide whose notes
									// page has fewer shapes throws and is skipped by the catch.
									if (((PowerPoint._Slide)slide).NotesPage.Shapes[(object)2].TextFrame.TextRange.Text.ToLower() == StringTable.Decode(1192897) || ((PowerPoint._Slide)slide).NotesPage.Shapes[(object)2].TextFrame.TextRange.Text.ToLower() == StringTable.Decode(1192946))
									{
										score++;
										Diagnostics2.FindingRecorder.Record(testId, 10, true);
									}
								}
							}

							catch { }

							try
							{
								// Requires exactly one hyperlink on the slide, whose address
								// contains one decoded string and whose display text equals
								// another.
								if (((PowerPoint._Slide)slide).Hyperlinks.Count == 1)
								{
									if (((PowerPoint._Slide)slide).Hyperlinks[1].Address.Contains(StringTable.Decode(531757)))
									{
										if (((PowerPoint._Slide)slide).Hyperlinks[1].TextToDisplay == StringTable.Decode(92486))
										{
											score++;
											Diagnostics2.FindingRecorder.Record(testId, 8, true);
										}
									}
								}
							}

							catch { }

							try
							{
								// Unlike most text checks here, this comparison is not lowercased,
								// so case must match.
								if (((PowerPoint._Slide)slide).Shapes[(object)1].TextFrame.TextRange.Text == StringTable.Decode(92486))
								{
									if (((PowerPoint._Slide)slide).Shapes[(object)1].TextFrame.TextRange.ParagraphFormat.Alignment == PowerPoint.PpParagraphAlignment.ppAlignCenter)
									{
										score++;
										Diagnostics2.FindingRecorder.Record(testId, 4, true);
									}
								}
							}

							catch { }

							try
							{
								// All three animation settings of the first shape must match for
								// finding 9.
								if (((PowerPoint._Slide)slide).Shapes[(object)1].AnimationSettings.AdvanceMode == PowerPoint.PpAdvanceMode.ppAdvanceOnTime)
								{
									if (((PowerPoint._Slide)slide).Shapes[(object)1].AnimationSettings.EntryEffect == PowerPoint.PpEntryEffect.ppEffectCut)
									{
										if (((PowerPoint._Slide)slide).Shapes[(object)1].AnimationSettings.TextUnitEffect == PowerPoint.PpTextUnitEffect.ppAnimateByCharacter)
										{
											score++;
											Diagnostics2.FindingRecorder.Record(testId, 9, true);
										}
									}
								}
							}

							catch { }

							try
							{
								// The transition test is repeated in each layout block: duration
								// exactly 2, no advance on click, advance time exactly 1 and entry
								// effect value 2306; doubles are compared exactly.
								if (((PowerPoint._Slide)slide).SlideShowTransition.Duration == 2d)
								{
									if (((PowerPoint._Slide)slide).SlideShowTransition.AdvanceOnClick == Office.MsoTriState.msoFalse)
									{
										if (((PowerPoint._Slide)slide).SlideShowTransition.AdvanceTime == 1d)
										{
											if ((int)((PowerPoint._Slide)slide).SlideShowTransition.EntryEffect == 2306)
											{
												transitionCount++;
											}
										}
									}
								}
							}

							catch { }
						}

						// The layout tests are separate ifs, but a slide has one layout, so at
						// most one block runs per slide.
						if (((PowerPoint._Slide)slide).Layout == PowerPoint.PpSlideLayout.ppLayoutObject)
						{
							try
							{
								if (((PowerPoint._Slide)slide).SlideShowTransition.Duration == 2d)
								{
									if (((PowerPoint._Slide)slide).SlideShowTransition.AdvanceOnClick == Office.MsoTriState.msoFalse)
									{
										if (((PowerPoint._Slide)slide).SlideShowTransition.AdvanceTime == 1d)
										{
											if ((int)((PowerPoint._Slide)slide).SlideShowTransition.EntryEffect == 2306)
											{
												transitionCount++;
											}
										}
									}
								}
							}

							catch { }

							try
							{
								if (((PowerPoint._Slide)slide).HeadersFooters.SlideNumber.Visible == Office.MsoTriState.msoTrue)
								{
									slideNumberCount++;
								}
							}

							catch { }

							try
							{
								if (((PowerPoint._Slide)slide).HeadersFooters.Footer.Visible == Office.MsoTriState.msoTrue)
								{
									if (((PowerPoint._Slide)slide).HeadersFooters.Footer.Text.ToLower() == StringTable.Decode(1192803) || ((PowerPoint._Slide)slide).HeadersFooters.Footer.Text.ToLower() == StringTable.Decode(1192854))
									{
										footerCount++;
									}
								}
							}

							catch { }

							try
							{
								// Title text is lowercased and must match one of two strings
								// before the SmartArt in shape 2 is examined.
								if (((PowerPoint._Slide)slide).Shapes[(object)1].TextFrame.TextRange.Text.ToLower() == StringTable.Decode(1193001) || ((PowerPoint._Slide)slide).Shapes[(object)1].TextFrame.TextRange.Text.ToLower() == StringTable.Decode(1193056))
								{
									if (((PowerPoint._Slide)slide).Shapes[(object)2].HasSmartArt == Office.MsoTriState.msoTrue)
									{
										if (((PowerPoint._Slide)slide).Shapes[(object)2].SmartArt.Layout.Name == StringTable.Decode(1154882) || ((PowerPoint._Slide)slide).Shapes[(object)2].SmartArt.Layout.Name == StringTable.Decode(1154907))
										{
											// Five nodes in all plus four children under node 1
											// means one top-level node with four children and
											// nothing deeper.
											if (((PowerPoint._Slide)slide).Shapes[(object)2].SmartArt.AllNodes.Count == 5)
											{
												if (((PowerPoint._Slide)slide).Shapes[(object)2].SmartArt.Nodes[(object)1].TextFrame2.TextRange.Text == StringTable.Decode(92486))
												{
													if (((PowerPoint._Slide)slide).Shapes[(object)2].SmartArt.Nodes[(object)1].Nodes.Count == 4)
													{
														// Each child must contain at least one of four
														// decoded substrings; the first child containing
														// none sets this flag and stops the scan.
														bool missingItem = false;

														foreach (Office.SmartArtNode node in ((PowerPoint._Slide)slide).Shapes[(object)2].SmartArt.Nodes[(object)1].Nodes)
														{
															if (!node.TextFrame2.TextRange.Text.Contains(StringTable.Decode(178340)))
															{
																if (!node.TextFrame2.TextRange.Text.Contains(StringTable.Decode(1179485)))
																{
																	if (!node.TextFrame2.TextRange.Text.Contains(StringTable.Decode(1171752)))
																	{
																		if (!node.TextFrame2.TextRange.Text.Contains(StringTable.Decode(1193101)))
																		{
																			missingItem = true;

																			break;
																		}
																	}
																}
															}
														}

														if (!missingItem)
														{
															score++;
															Diagnostics2.FindingRecorder.Record(testId, 11, true);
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

						// Blank-layout slides carry findings 16 to 21, and these too can score
						// once per qualifying slide.
						if (((PowerPoint._Slide)slide).Layout == PowerPoint.PpSlideLayout.ppLayoutBlank)
						{
							try
							{
								if (((PowerPoint._Slide)slide).SlideShowTransition.Duration == 2d)
								{
									if (((PowerPoint._Slide)slide).SlideShowTransition.AdvanceOnClick == Office.MsoTriState.msoFalse)
									{
										if (((PowerPoint._Slide)slide).SlideShowTransition.AdvanceTime == 1d)
										{
											if ((int)((PowerPoint._Slide)slide).SlideShowTransition.EntryEffect == 2306)
											{
												transitionCount++;
											}
										}
									}
								}
							}

							catch { }

							try
							{
								if (((PowerPoint._Slide)slide).HeadersFooters.SlideNumber.Visible == Office.MsoTriState.msoTrue)
								{
									slideNumberCount++;
								}
							}

							catch { }

							try
							{
								if (((PowerPoint._Slide)slide).HeadersFooters.Footer.Visible == Office.MsoTriState.msoTrue)
								{
									if (((PowerPoint._Slide)slide).HeadersFooters.Footer.Text.ToLower() == StringTable.Decode(1192803) || ((PowerPoint._Slide)slide).HeadersFooters.Footer.Text.ToLower() == StringTable.Decode(1192854))
									{
										footerCount++;
									}
								}
							}

							catch { }

							try
							{
								if (((PowerPoint._Slide)slide).DisplayMasterShapes == Office.MsoTriState.msoFalse)
								{
									score++;
									Diagnostics2.FindingRecorder.Record(testId, 16, true);
								}
							}

							catch { }

							// firstStar keeps the first 24-point star in shape order, and
							// secondStar is overwritten by every later one; with stars A, B and C,
							// firstStar is A and secondStar is C.
							PowerPoint.Shape firstStar = null;
							PowerPoint.Shape secondStar = null;

							foreach (PowerPoint.Shape shape in ((PowerPoint._Slide)slide).Shapes)
							{
								try
								{
									if (shape.TextFrame.TextRange.Text.ToLower() == StringTable.Decode(1193112) || shape.TextFrame.TextRange.Text.ToLower() == StringTable.Decode(1193147))
									{
										if (shape.TextEffect.PresetShape == Office.MsoPresetTextEffectShape.msoTextEffectShapeArchUpCurve)
										{
											if (shape.TextEffect.PresetTextEffect == Office.MsoPresetTextEffect.msoTextEffect31)
											{
												// Top must lie strictly between 51 and 61, and Left
												// must equal Top exactly.
												if (System.Math.Abs(shape.Top - 56f) < 5f)
												{
													if (shape.Left == shape.Top)
													{
														// Width within 10 of 226 or 180 and height within 10
														// of 141 or 129; for example width 220 and height
														// 135 pass.
														if (System.Math.Abs(shape.Width - 226f) < 10f || System.Math.Abs(shape.Width - 180f) < 10f)
														{
															if (System.Math.Abs(shape.Height - 141f) < 10f || System.Math.Abs(shape.Height - 129f) < 10f)
															{
																score++;
																Diagnostics2.FindingRecorder.Record(testId, 17, true);
															}
														}
													}
												}
											}
										}
									}
								}

								catch { }

								try
								{
									if (shape.AutoShapeType == Office.MsoAutoShapeType.msoShape24pointStar)
									{
										if (firstStar == null)
										{
											firstStar = shape;
										}

										else
										{
											secondStar = shape;
										}
									}
								}

								catch { }
							}

							// These first checks have no try of their own, so an exception here
							// reaches the per-slide catch and skips findings 19 to 21 for this
							// slide.
							if (firstStar != null)
							{
								// Exact equality of width and height, then width within 5 of 283
								// or 237.
								if (firstStar.Width == firstStar.Height)
								{
									if (System.Math.Abs(firstStar.Width - 283f) < 5f || System.Math.Abs(firstStar.Width - 237f) < 5f)
									{
										score++;
										Diagnostics2.FindingRecorder.Record(testId, 18, true);
									}
								}

								try
								{
									if (secondStar != null)
									{
										if (firstStar.Width == secondStar.Width)
										{
											if (firstStar.Height == secondStar.Height)
											{
												if (firstStar.Top == secondStar.Top)
												{
													// Checks mirror placement: firstStar.Left must be
													// within 10 of SlideWidth minus secondStar's right
													// edge; with width 720, second left 500 and width
													// 200, firstStar.Left must be near 20.
													if (System.Math.Abs(firstStar.Left - (((PowerPoint._Presentation)SlideColorizer.Presentation).PageSetup.SlideWidth - secondStar.Left - secondStar.Width)) < 10f)
													{
														// Each star's trimmed, lowercased text must be one
														// of the same four strings; the code does not
														// require the two texts to differ.
														if (firstStar.TextFrame.TextRange.Text.Trim().ToLower() == StringTable.Decode(1193170) || firstStar.TextFrame.TextRange.Text.Trim().ToLower() == StringTable.Decode(1193209) || firstStar.TextFrame.TextRange.Text.Trim().ToLower() == StringTable.Decode(1193238) || firstStar.TextFrame.TextRange.Text.Trim().ToLower() == StringTable.Decode(1193277))
														{
															if (secondStar.TextFrame.TextRange.Text.Trim().ToLower() == StringTable.Decode(1193170) || secondStar.TextFrame.TextRange.Text.Trim().ToLower() == StringTable.Decode(1193209) || secondStar.TextFrame.TextRange.Text.Trim().ToLower() == StringTable.Decode(1193238) || secondStar.TextFrame.TextRange.Text.Trim().ToLower() == StringTable.Decode(1193277))
															{
																score++;
																Diagnostics2.FindingRecorder.Record(testId, 19, true);
															}
														}
													}
												}
											}
										}
									}
								}

								catch { }

								try
								{
									// When only one star exists, reading secondStar throws and the
									// catch leaves finding 20 unrecorded.
									if (firstStar.TextFrame.TextRange.Font.Bold == Office.MsoTriState.msoTrue)
									{
										// Either line colour may equal 16777215, and the line
										// weight must be exactly 3 on both stars.
										if (firstStar.Line.BackColor.RGB == 16777215 || firstStar.Line.ForeColor.RGB == 16777215)
										{
											if (firstStar.Line.Weight == 3f)
											{
												if (secondStar.TextFrame.TextRange.Font.Bold == Office.MsoTriState.msoTrue)
												{
													if (secondStar.Line.BackColor.RGB == 16777215 || secondStar.Line.ForeColor.RGB == 16777215)
													{
														if (secondStar.Line.Weight == 3f)
														{
															score++;
															Diagnostics2.FindingRecorder.Record(testId, 20, true);
														}
													}
												}
											}
										}
									}
								}

								catch { }

								try
								{
									// MainSequence is 1-based; a slide with fewer than two effects
									// throws here, and both effects must start with the previous
									// one and auto-reverse.
									if ((int)((PowerPoint._Slide)slide).TimeLine.MainSequence[1].EffectType == 140)
									{
										if (((PowerPoint._Slide)slide).TimeLine.MainSequence[1].DisplayName.Trim().ToLower() == StringTable.Decode(1193170) || ((PowerPoint._Slide)slide).TimeLine.MainSequence[1].DisplayName.Trim().ToLower() == StringTable.Decode(1193238))
										{
											if (((PowerPoint._Slide)slide).TimeLine.MainSequence[1].Timing.TriggerType == PowerPoint.MsoAnimTriggerType.msoAnimTriggerWithPrevious)
											{
												if (((PowerPoint._Slide)slide).TimeLine.MainSequence[1].Timing.AutoReverse == Office.MsoTriState.msoTrue)
												{
													if ((int)((PowerPoint._Slide)slide).TimeLine.MainSequence[2].EffectType == 131)
													{
														if (((PowerPoint._Slide)slide).TimeLine.MainSequence[2].DisplayName.Trim().ToLower() == StringTable.Decode(1193209) || ((PowerPoint._Slide)slide).TimeLine.MainSequence[2].DisplayName.Trim().ToLower() == StringTable.Decode(1193277))
														{
															if (((PowerPoint._Slide)slide).TimeLine.MainSequence[2].Timing.TriggerType == PowerPoint.MsoAnimTriggerType.msoAnimTriggerWithPrevious)
															{
																if (((PowerPoint._Slide)slide).TimeLine.MainSequence[2].Timing.AutoReverse == Office.MsoTriState.msoTrue)
																{
																	score++;
																	Diagnostics2.FindingRecorder.Record(testId, 21, true);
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
						}

						// Two-object slides contribute to the counters and carry findings 12 to 15
						// and 13.
						if (((PowerPoint._Slide)slide).Layout == PowerPoint.PpSlideLayout.ppLayoutTwoObjects)
						{
							try
							{
								if (((PowerPoint._Slide)slide).SlideShowTransition.Duration == 2d)
								{
									if (((PowerPoint._Slide)slide).SlideShowTransition.AdvanceOnClick == Office.MsoTriState.msoFalse)
									{
										if (((PowerPoint._Slide)slide).SlideShowTransition.AdvanceTime == 1d)
										{
											if ((int)((PowerPoint._Slide)slide).SlideShowTransition.EntryEffect == 2306)
											{
												transitionCount++;
											}
										}
									}
								}
							}

							catch { }

							try
							{
								if (((PowerPoint._Slide)slide).HeadersFooters.SlideNumber.Visible == Office.MsoTriState.msoTrue)
								{
									slideNumberCount++;
								}
							}

							catch { }

							try
							{
								if (((PowerPoint._Slide)slide).HeadersFooters.Footer.Visible == Office.MsoTriState.msoTrue)
								{
									if (((PowerPoint._Slide)slide).HeadersFooters.Footer.Text.ToLower() == StringTable.Decode(1192803) || ((PowerPoint._Slide)slide).HeadersFooters.Footer.Text.ToLower() == StringTable.Decode(1192854))
									{
										footerCount++;
									}
								}
							}

							catch { }

							foreach (PowerPoint.Shape shape in ((PowerPoint._Slide)slide).Shapes)
							{
								try
								{
									// Checked for every shape, so each matching shape adds to the
									// score again.
									if (shape.TextFrame.TextRange.Text.ToLower() == StringTable.Decode(1193306) || shape.TextFrame.TextRange.Text.ToLower() == StringTable.Decode(1193343))
									{
										score++;
										Diagnostics2.FindingRecorder.Record(testId, 12, true);
									}
								}

								catch { }

								try
								{
									try
									{
										// The text is trimmed, lowercased and stripped of three
										// decoded substrings before comparison, so those
										// characters in the slide do not affect the match.
										if (shape.TextFrame.TextRange.Text.Trim().ToLower().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(1005), "").Replace(StringTable.Decode(33192), "") == StringTable.Decode(1193380) || shape.TextFrame.TextRange.Text.Trim().ToLower().Replace(StringTable.Decode(20656), "").Replace(StringTable.Decode(1005), "").Replace(StringTable.Decode(33192), "") == StringTable.Decode(1193507))
										{
											// Paragraphs(-1, -1) covers the whole range; at least
											// four paragraphs are required before the bullet
											// format is read.
											if (shape.TextFrame.TextRange.Paragraphs(-1, -1).Count >= 4)
											{
												if (shape.TextFrame.TextRange.Paragraphs(1, -1).ParagraphFormat.Bullet.Type == PowerPoint.PpBulletType.ppBulletNumbered)
												{
													if (shape.TextFrame.TextRange.Paragraphs(1, -1).ParagraphFormat.Bullet.Style == PowerPoint.PpNumberedBulletStyle.ppBulletRomanUCPeriod)
													{
														score++;
														Diagnostics2.FindingRecorder.Record(testId, 14, true);
													}
												}
											}
										}
									}

									catch { }

									try
									{
										// Bottom anchor, centred text and spacing of exactly 17
										// before and after are all required.
										if (shape.TextFrame.VerticalAnchor == Office.MsoVerticalAnchor.msoAnchorBottom)
										{
											if (shape.TextFrame.TextRange.ParagraphFormat.Alignment == PowerPoint.PpParagraphAlignment.ppAlignCenter)
											{
												if (shape.TextFrame.TextRange.ParagraphFormat.SpaceAfter == 17f)
												{
													if (shape.TextFrame.TextRange.ParagraphFormat.SpaceBefore == 17f)
													{
														score++;
														Diagnostics2.FindingRecorder.Record(testId, 15, true);
													}
												}
											}
										}
									}

									catch { }
								}

								catch { }

								try
								{
									// Exact size match; LinkFormat throws for shapes that are not
									// linked, which the catch turns into a skipped finding.
									if (shape.Width == 92.25f)
									{
										if (shape.Height == 89.25f)
										{
											if (shape.LinkFormat.SourceFullName == StateHolder.DatabasePath + StringTable.Decode(245077))
											{
												score++;
												Diagnostics2.FindingRecorder.Record(testId, 13, true);
											}
										}
									}
								}

								catch { }
							}
						}
					}

					catch { }
				}
			}

			catch { }

			try
			{
				// Every slide must have passed a transition check; for example 5 slides with one
				// failing give 4, which does not equal 5.
				if (transitionCount == ((PowerPoint._Presentation)SlideColorizer.Presentation).Slides.Count)
				{
					score++;
					Diagnostics2.FindingRecorder.Record(testId, 22, true);
				}
			}

			catch { }

			try
			{
				// TitleMaster is read inside the inner try, so a presentation without one loses
				// only finding 5, not the footer and slide-number checks.
				PowerPoint.Master slideMaster = ((PowerPoint._Presentation)SlideColorizer.Presentation).SlideMaster;
				PowerPoint.Master titleMaster = null;

				try
				{
					titleMaster = ((PowerPoint._Presentation)SlideColorizer.Presentation).TitleMaster;

					// The seventh of exactly seven master shapes must be a picture about 140 by
					// 109, at the top edge, with Left within 5 of master width minus its width;
					// for width 720 that is about 580.
					if (((PowerPoint._Master)slideMaster).Shapes.Count == 7)
					{
						if (((PowerPoint._Master)slideMaster).Shapes[(object)7].Type == Office.MsoShapeType.msoPicture)
						{
							if (System.Math.Abs(((PowerPoint._Master)slideMaster).Shapes[(object)7].Width - 140f) < 2f)
							{
								if (System.Math.Abs(((PowerPoint._Master)slideMaster).Shapes[(object)7].Height - 109f) < 2f)
								{
									if (((PowerPoint._Master)slideMaster).Shapes[(object)7].Top == 0d)
									{
										if (System.Math.Abs(((PowerPoint._Master)slideMaster).Shapes[(object)7].Left - (((PowerPoint._Master)slideMaster).Width - ((PowerPoint._Master)slideMaster).Shapes[(object)7].Width)) < 5f)
										{
											// The title master may hold at most ten shapes.
											if (((PowerPoint._Master)titleMaster).Shapes.Count <= 10)
											{
												score++;
												Diagnostics2.FindingRecorder.Record(testId, 5, true);
											}
										}
									}
								}
							}
						}
					}
				}

				catch { }

				try
				{
					// Finding 6 needs the master footer visible with an accepted text and every
					// slide counted in footerCount.
					if (((PowerPoint._Master)slideMaster).HeadersFooters.Footer.Visible == Office.MsoTriState.msoTrue)
					{
						if (footerCount == ((PowerPoint._Presentation)SlideColorizer.Presentation).Slides.Count)
						{
							if (((PowerPoint._Master)slideMaster).HeadersFooters.Footer.Text.ToLower() == StringTable.Decode(1192803) || ((PowerPoint._Master)slideMaster).HeadersFooters.Footer.Text.ToLower() == StringTable.Decode(1192854))
							{
								score++;
								Diagnostics2.FindingRecorder.Record(testId, 6, true);
							}
						}
					}
				}

				catch { }

				try
				{
					// Finding 7 likewise needs the master slide number visible and
					// slideNumberCount equal to the slide count.
					if (((PowerPoint._Master)slideMaster).HeadersFooters.SlideNumber.Visible == Office.MsoTriState.msoTrue)
					{
						if (slideNumberCount == ((PowerPoint._Presentation)SlideColorizer.Presentation).Slides.Count)
						{
							score++;
							Diagnostics2.FindingRecorder.Record(testId, 7, true);
						}
					}
				}

				catch { }
			}

			catch { }

			try
			{
				// Grid snapping must be on for finding 25.
				if (((PowerPoint._Presentation)SlideColorizer.Presentation).SnapToGrid == Office.MsoTriState.msoTrue)
				{
					score++;
					Diagnostics2.FindingRecorder.Record(testId, 25, true);
				}
			}

			catch { }

			// When Report returns true, the returned value is replaced by the score stored at
			// StateHolder.ResultIndex, and no print is attempted.
			if (ResultReporter.Report(testId, score, score.ToString()))
			{
				score = DynamicBinder.Entries[StateHolder.ResultIndex].Score;

				return score;
			}

			// The print runs only when Report returned false and finding 27 did not pass.
			if (!printed)
			{
				// Both values are passed by reference, so locals hold them for the call.
				object printTarget = MissingArgs.First;
				object printOptions = MissingArgs.Second;
				MaintenanceRunner.PrintDocument(ref printTarget, ref printOptions, "", 0, false, false);
			}

			return score;
		}
	}
}
