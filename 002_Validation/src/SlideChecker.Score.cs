/*
 * Scores one PowerPoint presentation against a long, fixed list of numbered checks and returns the
 * points earned. It saves and drops the presentation held in SlideColorizer.ActivePresentation and
 * opens the file under StateHolder.DatabasePath, falling back to opening it directly through
 * SlideColorizer.PowerPointApp. It then inspects slides 1 to 5 in turn: shape counts, positions,
 * sizes, text, hyperlinks, fills, pictures and entry animations. Each check either calls
 * MaintenanceRunner.MarkPassed with its id and usually adds points, or appends
 * MaintenanceRunner.FailMessage text to an error string. Afterwards it closes the file, reopens
 * another one, writes a registry value, and in batch mode reports the result or prints the
 * collected errors.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Validation {
	partial class SlideChecker {
		/// <summary>
		/// The result is the running total of points. It is set to 0 when
		/// SlideColorizer.State.IsCancelled is true, and it is replaced by the entry's MaxScore on
		/// the batch path when no errors were collected. questionId is read only when the result
		/// goes to ResultReporter. The local errors string concatenates every FailMessage result,
		/// so an empty string means no reached check failed. SlideColorizer.ActivePresentation and
		/// PowerPointApp are static fields that this method overwrites, so callers must not rely on
		/// their earlier values.
		/// </summary>
		public static int Score(int questionId) {
			int score = 0;
			int i = 0;
			int count = 0;
			string errors = "";
			string text = "";
			Microsoft.Office.Interop.PowerPoint.Shape shape = null;

			// Both arrays are used 1-based. Index 0 stays empty and GetUpperBound(0) equals the
			// number of stored shapes, so an array of length 1 means nothing was collected.
			Microsoft.Office.Interop.PowerPoint.Shape[] sortedShapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
			Microsoft.Office.Interop.PowerPoint.Shape[] shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
			bool found = false;
			int matches = 0;
			score = 0;
			errors = "";
			text = "";
			// Saving before the reference is cleared writes any pending edits to disk, so the file
			// opened next reflects them. If no presentation is open the save throws, the empty
			// catch swallows it, and the field is cleared anyway.
			try {
				SlideColorizer.ActivePresentation.Save();
			}
			catch {
			}
			SlideColorizer.ActivePresentation = null;

			string suffix = "";
			// StateHolder.AccessVersion selects one of two file-name suffixes. For any other
			// version the suffix stays empty and the base name is used.
			if (StateHolder.AccessVersion == StringTable.Decode(1986)) {
				suffix = StringTable.Decode(1179244);
			} else if (StateHolder.AccessVersion == StringTable.Decode(36425)) {
				suffix = StringTable.Decode(1179259);
			}
			// The first attempt goes through OpenPresentation. Choose receives the combined flag
			// expression, a decoded segment and an empty string, so the path ends differently
			// depending on whether any of the four check flags is set.
			OpenPresentation(ref SlideColorizer.ActivePresentation, StateHolder.DatabasePath + StringTable.Decode(756431) + suffix + StringTable.Decode(260509) + MaintenanceRunner.Choose(ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled, StringTable.Decode(367282), ""));
			// There are two fallbacks, each tried only when the previous open left the field null
			// and the target file exists. The first uses the path without the flag segment and the
			// second uses another extension. PowerPointApp is set to null right before its null
			// test, so LaunchPowerPoint runs each time a fallback is taken. The Open arguments are
			// ReadOnly false, Untitled false and WithWindow true.
			if (SlideColorizer.ActivePresentation == null) {
				if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(756431) + suffix + StringTable.Decode(260509))) {
					SlideColorizer.PowerPointApp = null;
					if (SlideColorizer.PowerPointApp == null) {
						SlideColorizer.LaunchPowerPoint();
					}
					SlideColorizer.ActivePresentation = SlideColorizer.PowerPointApp.Presentations.Open(StateHolder.DatabasePath + StringTable.Decode(756431) + suffix + StringTable.Decode(260509), Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
				}
			}
			if (SlideColorizer.ActivePresentation == null) {
				if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(756431) + suffix + StringTable.Decode(260433))) {
					SlideColorizer.PowerPointApp = null;
					if (SlideColorizer.PowerPointApp == null) {
						SlideColorizer.LaunchPowerPoint();
					}
					SlideColorizer.ActivePresentation = SlideColorizer.PowerPointApp.Presentations.Open(StateHolder.DatabasePath + StringTable.Decode(756431) + suffix + StringTable.Decode(260433), Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
				}
			}
			// All grading down to the final else runs only when one of the opens succeeded.
			// Otherwise the only thing recorded is check 2506's failure. SaveCopyAs writes a copy
			// under the database path before any check changes slide 1 in memory.
			if (SlideColorizer.ActivePresentation != null) {
				SlideColorizer.ActivePresentation.SaveCopyAs(StateHolder.DatabasePath + StringTable.Decode(1179278), Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsDefault, Microsoft.Office.Core.MsoTriState.msoTriStateMixed);
				// A point is earned only for exactly five slides. The sections for later slides
				// still run, because each one has its own Slides.Count guard.
				if (SlideColorizer.ActivePresentation.Slides.Count == 5) {
					score = score + 1;
					MaintenanceRunner.MarkPassed(820, true, false);
				} else {
					errors = errors + MaintenanceRunner.FailMessage(820, false);
				}

				// Check 2506 is marked passed as soon as any file is open, and it adds no points.
				MaintenanceRunner.MarkPassed(2506, true, false);

				// This is the background check on slide 1. With any flag set, a textured fill type
				// yields the decoded reference name directly. Without flags, the code first
				// overwrites several background properties (it detaches the master background,
				// hides master shapes and sets the back colour) and then reads TextureName. Later
				// checks therefore see the changed slide. Any COM exception leaves text empty.
				text = "";
				try {
					if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled) {
						if (SlideColorizer.ActivePresentation.Slides[1].Background.Fill.Type == Microsoft.Office.Core.MsoFillType.msoFillTextured) {
							text = StringTable.Decode(1179333);
						}
					} else {
						SlideColorizer.ActivePresentation.Slides[1].FollowMasterBackground = Microsoft.Office.Core.MsoTriState.msoFalse;
						SlideColorizer.ActivePresentation.Slides[1].DisplayMasterShapes = Microsoft.Office.Core.MsoTriState.msoFalse;
						SlideColorizer.ActivePresentation.Slides[1].Background.Fill.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
						SlideColorizer.ActivePresentation.Slides[1].Background.Fill.BackColor.SchemeColor = Microsoft.Office.Interop.PowerPoint.PpColorSchemeIndex.ppAccent1;
						SlideColorizer.ActivePresentation.Slides[1].Background.Fill.Transparency = 0;
						text = SlideColorizer.ActivePresentation.Slides[1].Background.Fill.TextureName.ToString().ToLower();
					}
				}
				catch {
				}
				// Check 821 passes on a case-insensitive equality with the reference name, or when
				// the text contains a second decoded fragment.
				if (text.ToLower() == StringTable.Decode(1179333).ToLower() || text.Contains(StringTable.Decode(1179362))) {
					MaintenanceRunner.MarkPassed(821, true, false);
					score = score + 1;
				} else {
					errors = errors + MaintenanceRunner.FailMessage(821, false);
				}
				// Check 822 passes when slide 1 holds at least five shapes.
				if (SlideColorizer.ActivePresentation.Slides[1].Shapes.Count >= 5) {
					MaintenanceRunner.MarkPassed(822, true, false);
					score = score + 1;
				} else if (SlideColorizer.ActivePresentation.Slides[1].Shapes.Count == 36) {
					MaintenanceRunner.MarkPassed(822, true, false);
					score = score + 1;
				} else {
					errors = errors + MaintenanceRunner.FailMessage(822, false);
				}
				bool shapeFound = FindShape(ref SlideColorizer.ActivePresentation, ref shape, StringTable.Decode(1179379));
				// This looks for any slide-1 shape whose top-left corner lies in the box 0 < Top <
				// 65 and 520 < Left < 650, in points. The first hit ends the loop. PowerPoint
				// interop collections are 1-based, so i runs from 1 to Count inclusive.
				found = false;
				i = 1;
				while (i <= SlideColorizer.ActivePresentation.Slides[1].Shapes.Count) {
					if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Top < 65f) {
						if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Top > 0f) {
							if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Left > 520f) {
								if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Left < 650f) {
									found = true;
									break;
								}
							}
						}
					}
					i = i + 1;
				}
				// Check 826 gates checks 824, 825 and 823. If no shape sits in that box, only
				// 826's failure is recorded and the other three are neither passed nor failed.
				if (found) {
					MaintenanceRunner.MarkPassed(826, true, false);
					score = score + 1;
					count = 0;
					matches = 0;
					int placedCount = 0;
					// There are two scanning modes. Top-level shapes are scanned directly when
					// there are more than 30 shapes, or at least 5 with ShapeCheckEnabled or
					// ExportCheckEnabled set. Otherwise each shape's GroupItems are scanned
					// instead.
					if (SlideColorizer.ActivePresentation.Slides[1].Shapes.Count > 30 || (SlideColorizer.ActivePresentation.Slides[1].Shapes.Count >= 5 && (ShapeCheckEnabled || ExportCheckEnabled))) {
						i = 1;
						while (i <= SlideColorizer.ActivePresentation.Slides[1].Shapes.Count) {
							// count tallies shapes whose width lies strictly between 21.30 and
							// 21.40.
							if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Width > 21.30) {
								if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Width < 21.40) {
									count = count + 1;
								}
							}
							// matches counts shapes whose ForeColor.RGB equals 65535, or the
							// second value when either of the two flags is set, and whose width is
							// within 2 of 139.875. For example, width 138.0 qualifies (1.875 < 2)
							// but 137.8 does not (2.075).
							if ((SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Fill.ForeColor.RGB == 65535) || ((ShapeCheckEnabled || ExportCheckEnabled) && SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Fill.ForeColor.RGB == -2147483648)) {
								if (Math.Abs(SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Width - 139.875) < 2) {
									matches = matches + 1;
								}
								if (Math.Abs(SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Width - 139.875) < 2) {
									// placedCount counts those shapes that also have Top <= 60.25
									// and Left >= 484.75. Every such shape that misses the corner
									// appends an 823 failure, even if another shape succeeds. So
									// errors can contain 823 text while 823 is also marked passed.
									if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Top <= 60.25 && SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Left >= 484.75) {
										placedCount = placedCount + 1;
									} else {
										errors = errors + MaintenanceRunner.FailMessage(823, false);
									}
								}
							}
							i = i + 1;
						}
					} else {
						// This is the grouped mode. Touching GroupItems on a shape that is not a
						// group throws, and the empty catch skips that shape. An exception
						// part-way through a group drops the rest of that group's items.
						i = 1;
						while (i <= SlideColorizer.ActivePresentation.Slides[1].Shapes.Count) {
							try {
								int j = 1;
								while (j <= SlideColorizer.ActivePresentation.Slides[1].Shapes[i].GroupItems.Count) {
									if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].GroupItems[j].Width > 21.30) {
										if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].GroupItems[j].Width < 21.40) {
											count = count + 1;
										}
									}
									if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].GroupItems[j].Fill.ForeColor.RGB == 65535) {
										// In grouped mode the width tolerance tightens to 0.20.
										// Under the two flags, the width tested is the whole
										// group's width against 139.50, not the item's own width.
										if (Math.Abs(SlideColorizer.ActivePresentation.Slides[1].Shapes[i].GroupItems[j].Width - 139.875) < 0.20 || ((ShapeCheckEnabled || ExportCheckEnabled) && Math.Abs(SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Width - 139.50f) < 0.20f)) {
											matches = matches + 1;
										}
									}
									// The placement test here has no colour condition. Any item
									// that meets the width rule is counted or reported, whatever
									// its fill.
									if (Math.Abs(SlideColorizer.ActivePresentation.Slides[1].Shapes[i].GroupItems[j].Width - 139.875) < 0.20 || ((ShapeCheckEnabled || ExportCheckEnabled) && Math.Abs(SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Width - 139.50f) < 0.20f)) {
										if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].GroupItems[j].Top <= 60.25 && SlideColorizer.ActivePresentation.Slides[1].Shapes[i].GroupItems[j].Left >= 484.75) {
											placedCount = placedCount + 1;
										} else {
											errors = errors + MaintenanceRunner.FailMessage(823, false);
										}
									}
									j = j + 1;
								}
							}
							catch {
							}
							i = i + 1;
						}
					}

					// Check 824 passes only when no shape of width 21.3x was found.
					if (count == 0) {
						MaintenanceRunner.MarkPassed(824, true, false);
						score = score + 1;
					} else {
						errors = errors + MaintenanceRunner.FailMessage(824, false);
					}
					// Check 825 needs exactly one matching shape. Zero matches and two or more
					// both fail.
					if (matches == 0) {
						errors = errors + MaintenanceRunner.FailMessage(825, false);
					} else if (matches == 1) {
						MaintenanceRunner.MarkPassed(825, true, false);
						score = score + 1;
					} else {
						errors = errors + MaintenanceRunner.FailMessage(825, false);
					}
					// Check 823 is worth two points and passes when at least one shape landed in
					// the corner.
					if (placedCount == 0) {
						errors = errors + MaintenanceRunner.FailMessage(823, false);
					} else {
						MaintenanceRunner.MarkPassed(823, true, false);
						score = score + 2;
					}
				} else {
					errors = errors + MaintenanceRunner.FailMessage(826, false);
				}

				// The slide design check 827 has three variants, chosen by the flags. With
				// ShapeCheckEnabled or ExportCheckEnabled, it passes if any slide's lower-cased
				// design name contains one of three decoded fragments and not a fourth. An
				// exception on any slide is skipped.
				found = false;
				if (ShapeCheckEnabled || ExportCheckEnabled) {
					i = 1;
					while (i <= SlideColorizer.ActivePresentation.Slides.Count) {
						try {
							text = SlideColorizer.ActivePresentation.Slides[i].Design.Name.ToString().ToLower();
							if (text.Contains(StringTable.Decode(1179388)) || text.Contains(StringTable.Decode(1179397)) || text.Contains(StringTable.Decode(1179404))) {
								if (!text.Contains(StringTable.Decode(1179421))) {
									found = true;
								}
							}
						}
						catch {
						}
						i = i + 1;
					}
					if (found) {
						MaintenanceRunner.MarkPassed(827, true, false);
						score = score + 1;
					} else {
						errors = errors + MaintenanceRunner.FailMessage(827, false);
					}
				} else if (ShadowCheckEnabled || SlideCheckEnabled) {
					if (SlideColorizer.ActivePresentation.Slides.Count > 1) {
						i = 1;
						while (i <= SlideColorizer.ActivePresentation.Slides.Count - 1) {
							if ((StateHolder.AccessVersion == StringTable.Decode(1986) && (!SlideColorizer.ActivePresentation.Slides[i].Design.Name.ToString().ToLower().Contains(StringTable.Decode(1179448).ToLower()))) || (StateHolder.AccessVersion == StringTable.Decode(36425) && (!SlideColorizer.ActivePresentation.Slides[i].Design.Name.ToString().ToLower().Contains(StringTable.Decode(1179388))))) {
								found = true;
							}
							i = i + 1;
						}
					} else {
						i = 1;
						while (i <= SlideColorizer.ActivePresentation.Slides.Count) {
							if ((StateHolder.AccessVersion == StringTable.Decode(1986) && (!SlideColorizer.ActivePresentation.Slides[i].Design.Name.ToString().ToLower().Contains(StringTable.Decode(1179448).ToLower()))) || (StateHolder.AccessVersion == StringTable.Decode(36425) && (!SlideColorizer.ActivePresentation.Slides[i].Design.Name.ToString().ToLower().Contains(StringTable.Decode(1179388))))) {
								found = true;
							}
							i = i + 1;
						}
					}
					if (found) {
						errors = errors + MaintenanceRunner.FailMessage(827, false);
					} else {
						MaintenanceRunner.MarkPassed(827, true, false);
						score = score + 1;
					}
				} else {
					// Without flags, this uses a case-sensitive Contains and inspects every slide
					// except the last. With a single slide the loop body never runs, so 827
					// passes.
					i = 1;
					while (i <= SlideColorizer.ActivePresentation.Slides.Count - 1) {
						if (((!SlideColorizer.ActivePresentation.Slides[i].Design.Name.ToString().Contains(StringTable.Decode(1179455)) && StateHolder.AccessVersion == StringTable.Decode(1986))) || ((!SlideColorizer.ActivePresentation.Slides[i].Design.Name.ToString().Contains(StringTable.Decode(1179470)) && StateHolder.AccessVersion == StringTable.Decode(36425)))) {
							found = true;
						}
						i = i + 1;
					}
					if (found) {
						errors = errors + MaintenanceRunner.FailMessage(827, false);
					} else {
						MaintenanceRunner.MarkPassed(827, true, false);
						score = score + 1;
					}
				}

				// Counts slide-1 shapes that have a text frame containing text. If reading HasText
				// throws, the shape is still counted as having text.
				found = false;
				count = 0;
				i = 1;
				while (i <= SlideColorizer.ActivePresentation.Slides[1].Shapes.Count) {
					if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue) {
						try {
							if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue) {
								count = count + 1;
							}
						}
						catch {
							count = count + 1;
						}
					}
					i = i + 1;
				}
				// Fewer than three text shapes records only 834's failure. Checks 828 to 833 are
				// then skipped entirely.
				if (count >= 3) {
					MaintenanceRunner.MarkPassed(834, true, false);
					int placed = 0;
					matches = 0;
					i = 1;
					while (i <= SlideColorizer.ActivePresentation.Slides[1].Shapes.Count) {
						if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue) {
							// A shape's bottom edge is Top + Height. Check 828 needs exactly one
							// text shape whose bottom lies strictly between 160 and 270. For
							// example, Top 150 with Height 60 gives 210, which counts.
							if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Top + SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Height > 160f) {
								if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Top + SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Height < 270f) {
									placed = placed + 1;
								}
							}
							text = SlideColorizer.ActivePresentation.Slides[1].Shapes[i].TextFrame.TextRange.Text.ToString().ToLower();
							// Check 829 needs exactly one shape whose lower-cased text contains a
							// first fragment plus at least one of two others.
							if (text.Contains(StringTable.Decode(1179485))) {
								if (text.Contains(StringTable.Decode(1179498)) || text.Contains(StringTable.Decode(1179511))) {
									matches = matches + 1;
								}
							}
						}
						i = i + 1;
					}
					if (placed == 1) {
						MaintenanceRunner.MarkPassed(828, true, false);
						score = score + 1;
					} else {
						errors = errors + MaintenanceRunner.FailMessage(828, false);
					}
					if (matches == 1) {
						MaintenanceRunner.MarkPassed(829, true, false);
						score = score + 1;
					} else {
						errors = errors + MaintenanceRunner.FailMessage(829, false);
					}
					placed = 0;
					matches = 0;
					i = 1;
					// The second band covers bottom edges between 318 and 500 and drives check
					// 830.
					while (i <= SlideColorizer.ActivePresentation.Slides[1].Shapes.Count) {
						if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue) {
							if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Top + SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Height > 318f) {
								if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Top + SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Height < 500f) {
									placed = placed + 1;
								}
							}
							// Newlines and other characters are normalised by CleanText, and every
							// space, Chr(32), is removed before matching. This means words typed
							// with or without spaces compare the same.
							text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(SlideColorizer.ActivePresentation.Slides[1].Shapes[i].TextFrame.TextRange.Text.ToString(), false), MaintenanceRunner.Chr(32), "", 1, -1, 1);
							// The break on the first text match also ends the band count. Shapes
							// after the matching one are never tested for position.
							if (MaintenanceRunner.InStr(1, text, StringTable.Decode(1179528), 1) > 0 || text.Contains(StringTable.Decode(1179599))) {
								matches = matches + 1;
								break;
							}
						}
						i = i + 1;
					}
					if (placed == 1) {
						MaintenanceRunner.MarkPassed(830, true, false);
						score = score + 1;
					} else {
						errors = errors + MaintenanceRunner.FailMessage(830, false);
					}
					if (matches == 1) {
						MaintenanceRunner.MarkPassed(831, true, false);
						score = score + 1;
					} else {
						errors = errors + MaintenanceRunner.FailMessage(831, false);
					}

					// The third band covers bottom edges between 487 and 547. Shapes whose Name
					// contains a decoded fragment are left out of the count for check 832.
					placed = 0;
					matches = 0;
					i = 1;
					while (i <= SlideColorizer.ActivePresentation.Slides[1].Shapes.Count) {
						if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue) {
							if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Top + SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Height > 487f) {
								if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Top + SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Height < 547f) {
									if (!SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Name.Contains(StringTable.Decode(1179638))) {
										placed = placed + 1;
									}
								}
							}
							// Check 833 matches either both of two fragments through InStr, or
							// both of two other fragments through Contains. In C#, && binds
							// tighter than ||, so the expression groups that way.
							if (MaintenanceRunner.InStr(1, SlideColorizer.ActivePresentation.Slides[1].Shapes[i].TextFrame.TextRange.Text.ToString(), StringTable.Decode(1179651), 1) > 0 && MaintenanceRunner.InStr(1, SlideColorizer.ActivePresentation.Slides[1].Shapes[i].TextFrame.TextRange.Text.ToString(), StringTable.Decode(1179684), 1) > 0 || SlideColorizer.ActivePresentation.Slides[1].Shapes[i].TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(1179727)) && SlideColorizer.ActivePresentation.Slides[1].Shapes[i].TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(1179746))) {
								matches = matches + 1;
							}
						}
						i = i + 1;
					}
					if (placed == 1) {
						MaintenanceRunner.MarkPassed(832, true, false);
						score = score + 1;
					} else {
						errors = errors + MaintenanceRunner.FailMessage(832, false);
					}
					if (matches == 1) {
						MaintenanceRunner.MarkPassed(833, true, false);
						score = score + 1;
					} else {
						errors = errors + MaintenanceRunner.FailMessage(833, false);
					}
				} else {
					errors = errors + MaintenanceRunner.FailMessage(834, false);
				}

				// Collects the loose slide-1 shapes that measure 60 by 40, each within 0.20, into
				// the 1-based shapes array. hits is the number stored.
				shapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
				i = 1;
				int hits = 0;
				i = 1;
				while (i <= SlideColorizer.ActivePresentation.Slides[1].Shapes.Count) {
					if (Math.Abs(SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Width - 60f) < 0.20) {
						if (Math.Abs(SlideColorizer.ActivePresentation.Slides[1].Shapes[i].Height - 40f) < 0.20) {
							hits = hits + 1;
							Array.Resize<Microsoft.Office.Interop.PowerPoint.Shape>(ref shapes, hits + 1);
							shapes[hits] = SlideColorizer.ActivePresentation.Slides[1].Shapes[i];
						}
					}
					i = i + 1;
				}
				// Unless exactly three such loose shapes exist, the code takes the first shape
				// whose GroupItems.Count is 3. Shapes that are not groups throw and are skipped.
				// Finding the group earns 836, and then each of its three items is checked for
				// 835.
				if (shapes.GetUpperBound(0) != 3) {
					shape = null;
					i = 1;
					while (i <= SlideColorizer.ActivePresentation.Slides[1].Shapes.Count) {
						try {
							if (SlideColorizer.ActivePresentation.Slides[1].Shapes[i].GroupItems.Count == 3) {
								shape = SlideColorizer.ActivePresentation.Slides[1].Shapes[i];
								break;
							}
						}
						catch {
						}
						i = i + 1;
					}
					if (shape != null) {
						MaintenanceRunner.MarkPassed(836, true, false);
						score = score + 1;
						// Items 1 and 3 are worth two points each and item 2 is worth one. Under
						// any flag, an item near 45 by 30 also passes, with a tolerance of 1 for
						// items 1 and 3 and 15 for item 2. Each item that fails appends its own
						// 835 message.
						if (Math.Abs(shape.GroupItems[1].Width - 60f) < 0.20f && Math.Abs(shape.GroupItems[1].Height - 40f) < 0.20f || ((ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled) && Math.Abs(shape.GroupItems[1].Width - 45f) < 1.00 && Math.Abs(shape.GroupItems[1].Height - 30f) < 1.00)) {
							MaintenanceRunner.MarkPassed(835, true, false);
							score = score + 1;
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(835, false);
						}
						if (Math.Abs(shape.GroupItems[2].Width - 60f) < 0.20f && Math.Abs(shape.GroupItems[2].Height - 40f) < 0.20f || ((ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled) && Math.Abs(shape.GroupItems[2].Width - 45f) < 15.00 && Math.Abs(shape.GroupItems[2].Height - 30f) < 15.00)) {
							MaintenanceRunner.MarkPassed(835, true, false);
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(835, false);
						}
						if (Math.Abs(shape.GroupItems[3].Width - 60f) < 0.20f && Math.Abs(shape.GroupItems[3].Height - 40f) < 0.20f || ((ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled) && Math.Abs(shape.GroupItems[3].Width - 45f) < 1.00 && Math.Abs(shape.GroupItems[3].Height - 30f) < 1.00)) {
							MaintenanceRunner.MarkPassed(835, true, false);
							score = score + 1;
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(835, false);
						}
					} else {
						errors = errors + MaintenanceRunner.FailMessage(836, false);
					}
				} else if (shapes.GetUpperBound(0) == 3) {
					MaintenanceRunner.MarkPassed(836, true, false);
					if (Math.Abs(shapes[1].Width - 60f) < 0.20f && Math.Abs(shapes[1].Height - 40f) < 0.20f) {
						MaintenanceRunner.MarkPassed(835, true, false);
						score = score + 1;
						score = score + 1;
					} else {
						errors = errors + MaintenanceRunner.FailMessage(835, false);
					}
					if (Math.Abs(shapes[2].Width - 60f) < 0.20f && Math.Abs(shapes[2].Height - 40f) < 0.20f) {
						MaintenanceRunner.MarkPassed(835, true, false);
						score = score + 1;
						score = score + 1;
					} else {
						errors = errors + MaintenanceRunner.FailMessage(835, false);
					}
					if (Math.Abs(shapes[3].Width - 60f) < 0.20f && Math.Abs(shapes[3].Height - 40f) < 0.20f) {
						MaintenanceRunner.MarkPassed(835, true, false);
						score = score + 1;
						score = score + 1;
					} else {
						errors = errors + MaintenanceRunner.FailMessage(835, false);
					}
				}
				else {
					errors = errors + MaintenanceRunner.FailMessage(836, false);
				}


				// Slide 2 must hold exactly two shapes. Check 844 earns a point, and only then are
				// checks 837 to 843 evaluated.
				if (SlideColorizer.ActivePresentation.Slides.Count >= 2) {
					if (SlideColorizer.ActivePresentation.Slides[2].Shapes.Count == 2) {
						MaintenanceRunner.MarkPassed(844, true, false);
						score = score + 1;
						// The shape that is higher on the slide is treated as the title and the
						// lower one as the body. The else branch swaps the roles, and there the
						// slide's hyperlink list is read without a try.
						if (SlideColorizer.ActivePresentation.Slides[2].Shapes[1].Top < SlideColorizer.ActivePresentation.Slides[2].Shapes[2].Top) {
							// The third MarkPassed argument is true for 838 and 840, unlike most
							// calls in this method.
							if (SlideColorizer.ActivePresentation.Slides[2].Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue) {
								MaintenanceRunner.MarkPassed(838, true, true);
								if (MaintenanceRunner.InStr(1, SlideColorizer.ActivePresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString(), StringTable.Decode(184500), 1) > 0 || SlideColorizer.ActivePresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(47443))) {
									MaintenanceRunner.MarkPassed(837, true, false);
									score = score + 1;
								} else {
									errors = errors + MaintenanceRunner.FailMessage(837, false);
								}
							} else {
								errors = errors + MaintenanceRunner.FailMessage(838, false);
							}
							// The body text goes through CleanText and has all spaces removed
							// before it is matched for 839.
							if (SlideColorizer.ActivePresentation.Slides[2].Shapes[2].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue) {
								MaintenanceRunner.MarkPassed(840, true, true);
								text = MaintenanceRunner.CleanText(SlideColorizer.ActivePresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString(), false);
								text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(32), "", 1, -1, 1);
								if (MaintenanceRunner.InStr(1, text, StringTable.Decode(1179775), 1) > 0 || MaintenanceRunner.InStr(1, text, StringTable.Decode(1179876), 1) > 0) {
									MaintenanceRunner.MarkPassed(839, true, false);
									score = score + 1;
								} else {
									errors = errors + MaintenanceRunner.FailMessage(839, false);
								}
							} else {
								errors = errors + MaintenanceRunner.FailMessage(840, false);
							}
							// Check 841 reads ParagraphFormat on the body's whole text range and
							// requires the bullet type to be unnumbered.
							if (SlideColorizer.ActivePresentation.Slides[2].Shapes[2].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && SlideColorizer.ActivePresentation.Slides[2].Shapes[2].TextFrame.TextRange.ParagraphFormat.Bullet.Type == Microsoft.Office.Interop.PowerPoint.PpBulletType.ppBulletUnnumbered) {
								MaintenanceRunner.MarkPassed(841, true, false);
								score = score + 1;
							} else {
								errors = errors + MaintenanceRunner.FailMessage(841, false);
							}

							// Reads the click hyperlink's SubAddress on the body's full word
							// range. If there is no hyperlink the read throws and subAddress keeps
							// its initial value. It is then compared against four exact references
							// and five substrings.
							string subAddress = "";
							try {
								subAddress = SlideColorizer.ActivePresentation.Slides[2].Shapes[2].TextFrame.TextRange.Words(1, -1).ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToLower();
							}
							catch {
							}
							if (subAddress == StringTable.Decode(1179921).ToLower() || subAddress == StringTable.Decode(1179950).ToLower() || subAddress == StringTable.Decode(1179979).ToLower() || subAddress == StringTable.Decode(1179992).ToLower() || MaintenanceRunner.InStr(1, subAddress, StringTable.Decode(1180003), 1) > 0 || MaintenanceRunner.InStr(1, subAddress, StringTable.Decode(1180014), 1) > 0 || MaintenanceRunner.InStr(1, subAddress, StringTable.Decode(1180025), 1) > 0 || MaintenanceRunner.InStr(1, subAddress, StringTable.Decode(1180036), 1) > 0 || MaintenanceRunner.InStr(1, subAddress, StringTable.Decode(1179992), 1) > 0) {
								MaintenanceRunner.MarkPassed(842, true, false);
								score = score + 1;
							} else {
								errors = errors + MaintenanceRunner.FailMessage(842, false);
							}
							// Check 843 scans the slide's Hyperlinks for display text equal to one
							// of two references, combined with an address that equals one of two
							// references or contains a fragment. An exception on any link is
							// swallowed.
							found = false;
							i = 1;
							while (i <= SlideColorizer.ActivePresentation.Slides[2].Hyperlinks.Count) {
								try {
									if (SlideColorizer.ActivePresentation.Slides[2].Hyperlinks[i].TextToDisplay.ToString().ToLower() == StringTable.Decode(1180047).ToLower() || SlideColorizer.ActivePresentation.Slides[2].Hyperlinks[i].TextToDisplay.ToString().ToLower() == StringTable.Decode(1180056).ToLower()) {
										if (SlideColorizer.ActivePresentation.Slides[2].Hyperlinks[i].Address.ToString().ToLower() == StringTable.Decode(277515).ToLower() || SlideColorizer.ActivePresentation.Slides[2].Hyperlinks[i].Address.ToString().ToLower() == StringTable.Decode(533866).ToLower()) {
											found = true;
											break;
										} else if (SlideColorizer.ActivePresentation.Slides[2].Hyperlinks[i].Address.Contains(StringTable.Decode(1180067))) {
											found = true;
											break;
										}
									}
								}
								catch {
								}
								i = i + 1;
							}
							if (found) {
								MaintenanceRunner.MarkPassed(843, true, false);
								score = score + 1;
							} else {
								errors = errors + MaintenanceRunner.FailMessage(843, false);
							}
						} else {
							// In the swapped layout, shape 2 is the title and shape 1 is the body.
							// Fewer alternatives are accepted here. The body text has only
							// newlines and spaces removed, without CleanText.
							if (SlideColorizer.ActivePresentation.Slides[2].Shapes[2].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue) {
								MaintenanceRunner.MarkPassed(838, true, true);
								if (MaintenanceRunner.InStr(1, SlideColorizer.ActivePresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString(), StringTable.Decode(184500), 1) > 0 || SlideColorizer.ActivePresentation.Slides[2].Shapes[2].TextFrame.TextRange.Text.ToString().Contains(StringTable.Decode(80671))) {
									MaintenanceRunner.MarkPassed(837, true, false);
									score = score + 1;
								} else {
									errors = errors + MaintenanceRunner.FailMessage(837, false);
								}
							} else {
								errors = errors + MaintenanceRunner.FailMessage(838, false);
							}
							if (SlideColorizer.ActivePresentation.Slides[2].Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue) {
								MaintenanceRunner.MarkPassed(840, true, true);
								text = MaintenanceRunner.Replace(SlideColorizer.ActivePresentation.Slides[2].Shapes[1].TextFrame.TextRange.Text.ToString(), System.Environment.NewLine, "", 1, -1, 1);
								text = MaintenanceRunner.Replace(text, MaintenanceRunner.Chr(32), "", 1, -1, 1);
								if (MaintenanceRunner.InStr(1, text, StringTable.Decode(1179876), 1) > 0) {
									MaintenanceRunner.MarkPassed(839, true, false);
									score = score + 1;
								} else {
									errors = errors + MaintenanceRunner.FailMessage(839, false);
								}
							} else {
								errors = errors + MaintenanceRunner.FailMessage(840, false);
							}
							if (SlideColorizer.ActivePresentation.Slides[2].Shapes[1].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && SlideColorizer.ActivePresentation.Slides[2].Shapes[1].TextFrame.TextRange.ParagraphFormat.Bullet.Type == Microsoft.Office.Interop.PowerPoint.PpBulletType.ppBulletUnnumbered) {
								MaintenanceRunner.MarkPassed(841, true, false);
								score = score + 1;
							} else {
								errors = errors + MaintenanceRunner.FailMessage(841, false);
							}
							string linkAddress = "";
							try {
								linkAddress = SlideColorizer.ActivePresentation.Slides[2].Shapes[1].TextFrame.TextRange.Words(1, -1).ActionSettings[Microsoft.Office.Interop.PowerPoint.PpMouseActivation.ppMouseClick].Hyperlink.SubAddress.ToString().ToLower();
							}
							catch {
							}
							// Check 842 in this layout accepts only an exact match with the first
							// reference.
							if (linkAddress == StringTable.Decode(1179921).ToLower()) {
								MaintenanceRunner.MarkPassed(842, true, false);
								score = score + 1;
							} else {
								errors = errors + MaintenanceRunner.FailMessage(842, false);
							}
							found = false;
							i = 1;
							while (i <= SlideColorizer.ActivePresentation.Slides[2].Hyperlinks.Count) {
								if (SlideColorizer.ActivePresentation.Slides[2].Hyperlinks[i].TextToDisplay.ToString().ToLower() == StringTable.Decode(1180047).ToLower()) {
									if (SlideColorizer.ActivePresentation.Slides[2].Hyperlinks[i].Address.ToString().ToLower() == StringTable.Decode(277515).ToLower()) {
										found = true;
										break;
									}
								}
								i = i + 1;
							}
							if (found) {
								MaintenanceRunner.MarkPassed(843, true, false);
								score = score + 1;
							} else {
								errors = errors + MaintenanceRunner.FailMessage(843, false);
							}
						}
					} else {
						errors = errors + MaintenanceRunner.FailMessage(844, false);
					}
				}

				// On slide 3, check 846 passes when any shape has a text frame. Check 845 needs
				// some text shape whose whole lower-cased text equals the reference, and the scan
				// stops at the first such shape.
				if (SlideColorizer.ActivePresentation.Slides.Count >= 3) {
					hits = 0;
					found = false;
					i = 1;
					while (i <= SlideColorizer.ActivePresentation.Slides[3].Shapes.Count) {
						if (SlideColorizer.ActivePresentation.Slides[3].Shapes[i].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue) {
							found = true;
							if (SlideColorizer.ActivePresentation.Slides[3].Shapes[i].TextFrame.TextRange.Text.ToString().ToLower() == StringTable.Decode(1180094).ToLower()) {
								hits = 1;
								break;
							}
						}
						i = i + 1;
					}
					if (found) {
						MaintenanceRunner.MarkPassed(846, true, false);
						score = score + 1;
						if (hits == 1) {
							MaintenanceRunner.MarkPassed(845, true, false);
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(845, false);
						}
					} else {
						errors = errors + MaintenanceRunner.FailMessage(846, false);
					}
					// Runs ten passes of Ungroup over every shape, which flattens groups nested up
					// to ten levels deep. Ungrouping changes the Shapes indices during a pass, so
					// some shapes can be skipped; the repeated passes pick them up. Shapes that
					// are not groups throw and are ignored.
					for (int pass = 1; pass <= 10; pass++) {
						i = 1;
						while (i <= SlideColorizer.ActivePresentation.Slides[3].Shapes.Count) {
							try {
								Microsoft.Office.Interop.PowerPoint.ShapeRange ungrouped = SlideColorizer.ActivePresentation.Slides[3].Shapes[i].Ungroup();
							}
							catch {
							}
							i = i + 1;
						}
					}

					// Looks for the first picture-sized shape, 83.25 by 112.50 or the rotated
					// 112.50 by 83.25, within 0.20. Any exception in this block appends failures
					// for all of 847 to 852, including any already marked passed.
					try {
						shape = null;
						i = 1;
						while (i <= SlideColorizer.ActivePresentation.Slides[3].Shapes.Count) {
							if (Math.Abs(SlideColorizer.ActivePresentation.Slides[3].Shapes[i].Width - 83.25f) < 0.20f && Math.Abs(SlideColorizer.ActivePresentation.Slides[3].Shapes[i].Height - 112.50f) < 0.20f || (Math.Abs(SlideColorizer.ActivePresentation.Slides[3].Shapes[i].Width - 112.50f) < 0.20f && Math.Abs(SlideColorizer.ActivePresentation.Slides[3].Shapes[i].Height - 83.25f) < 0.20f)) {
								shape = SlideColorizer.ActivePresentation.Slides[3].Shapes[i];
								break;
							}
							i = i + 1;
						}
						if (shape != null) {
							MaintenanceRunner.MarkPassed(852, true, false);
							score = score + 1;

							// The found shape is copied through the clipboard and written as a BMP
							// under the database path, so its file hash can be compared below. WPF
							// clipboard access requires an STA thread. If no image is available,
							// the encode throws and the catch skips writing.
							System.Windows.Clipboard.Clear();
							shape.Copy();
							try {
								BitmapSource image = System.Windows.Clipboard.GetImage();
								using (var fileStream = new System.IO.FileStream(StateHolder.DatabasePath + StringTable.Decode(1180111), System.IO.FileMode.Create)) {
									BitmapEncoder encoder = new BmpBitmapEncoder();
									encoder.Frames.Add(BitmapFrame.Create(image));
									encoder.Save(fileStream);
								}
							}
							catch {
							}
							// Check 847 passes if the first prepared file's hash equals one of two
							// references, or if either prepared file's hash equals the exported
							// image's hash, or if the image's hash equals one of four references.
							bool firstSaved = DynamicBinder.PrepareFile(StringTable.Decode(1180168), StateHolder.DatabasePath + StringTable.Decode(1180235), false, false, false, false);
							bool secondSaved = DynamicBinder.PrepareFile(StringTable.Decode(1180318), StateHolder.DatabasePath + StringTable.Decode(1180385), false, false, false, false);
							if (MaintenanceRunner.FileHash(StateHolder.DatabasePath + StringTable.Decode(1180235)).ToLower() == StringTable.Decode(1180468).ToLower() || MaintenanceRunner.FileHash(StateHolder.DatabasePath + StringTable.Decode(1180235)).ToLower() == StringTable.Decode(1180485).ToLower() || MaintenanceRunner.FileHash(StateHolder.DatabasePath + StringTable.Decode(1180235)) == MaintenanceRunner.FileHash(StateHolder.DatabasePath + StringTable.Decode(1180111)) || MaintenanceRunner.FileHash(StateHolder.DatabasePath + StringTable.Decode(1180385)) == MaintenanceRunner.FileHash(StateHolder.DatabasePath + StringTable.Decode(1180111)) || MaintenanceRunner.FileHash(StateHolder.DatabasePath + StringTable.Decode(1180111)) == StringTable.Decode(1180502) || MaintenanceRunner.FileHash(StateHolder.DatabasePath + StringTable.Decode(1180111)) == StringTable.Decode(1180519) || MaintenanceRunner.FileHash(StateHolder.DatabasePath + StringTable.Decode(1180111)) == StringTable.Decode(1180536) || MaintenanceRunner.FileHash(StateHolder.DatabasePath + StringTable.Decode(1180111)) == StringTable.Decode(1180553)) {
								MaintenanceRunner.MarkPassed(847, true, false);
								score = score + 1;
							} else {
								errors = errors + MaintenanceRunner.FailMessage(847, false);
							}
							// Check 848 requires the picture's colour type to be grayscale.
							if (shape.PictureFormat.ColorType == Microsoft.Office.Core.MsoPictureColorType.msoPictureGrayscale) {
								MaintenanceRunner.MarkPassed(848, true, false);
								score = score + 1;
							} else {
								errors = errors + MaintenanceRunner.FailMessage(848, false);
							}
							// Position checks test the bottom-right corner with a tolerance of 100
							// points. For example, a bottom edge of 300 passes (88.5 off) and 320
							// fails (108.5 off).
							if (Math.Abs((shape.Top + shape.Height) - 211.50) < 100) {
								MaintenanceRunner.MarkPassed(849, true, false);
								score = score + 1;
							} else {
								errors = errors + MaintenanceRunner.FailMessage(849, false);
							}
							if (Math.Abs((shape.Left + shape.Width) - 194.625) < 100) {
								MaintenanceRunner.MarkPassed(850, true, false);
								score = score + 1;
							} else {
								errors = errors + MaintenanceRunner.FailMessage(850, false);
							}
							// Check 851 accepts either of two entry effects. On failure, AddDetail
							// records the expected and actual effect names before the
							// three-argument FailMessage call.
							if (shape.AnimationSettings.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectBlindsHorizontal || shape.AnimationSettings.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectFlyFromLeft) {
								MaintenanceRunner.MarkPassed(851, true, false);
								score = score + 1;
							} else {
								MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), AnimationEffectName(769));
								MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), AnimationEffectName((int)shape.AnimationSettings.EntryEffect));
								errors = errors + MaintenanceRunner.FailMessage(851, true, false);
							}
						} else {
							errors = errors + MaintenanceRunner.FailMessage(852, false);
						}
					}
					catch {
						errors = errors + MaintenanceRunner.FailMessage(847, false);
						errors = errors + MaintenanceRunner.FailMessage(848, false);

						errors = errors + MaintenanceRunner.FailMessage(849, false);

						errors = errors + MaintenanceRunner.FailMessage(850, false);

						errors = errors + MaintenanceRunner.FailMessage(851, false);

						errors = errors + MaintenanceRunner.FailMessage(852, false);

					}
					// Looks for the second picture at 90 by 81. Finding it passes both 857 and 853
					// at once, for two points.
					shape = null;
					i = 1;
					while (i <= SlideColorizer.ActivePresentation.Slides[3].Shapes.Count) {
						try {
							if (Math.Abs(SlideColorizer.ActivePresentation.Slides[3].Shapes[i].Width - 90f) < 0.20f && Math.Abs(SlideColorizer.ActivePresentation.Slides[3].Shapes[i].Height - 81f) < 0.20f) {
								shape = SlideColorizer.ActivePresentation.Slides[3].Shapes[i];
								break;
							}
						}
						catch {
						}
						i = i + 1;
					}
					// The corner and animation checks here follow the same pattern as the first
					// picture, with their own target values.
					if (shape != null) {
						MaintenanceRunner.MarkPassed(857, true, false);
						score = score + 1;
						MaintenanceRunner.MarkPassed(853, true, false);
						score = score + 1;
						if (Math.Abs((shape.Top + shape.Height) - 317.00) < 100) {
							MaintenanceRunner.MarkPassed(854, true, false);
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(854, false);
						}
						if (Math.Abs((shape.Left + shape.Width) - 682.5) < 100) {
							MaintenanceRunner.MarkPassed(855, true, false);
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(855, false);
						}
						if (shape.AnimationSettings.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectFlyFromRight) {
							MaintenanceRunner.MarkPassed(856, true, false);
							score = score + 1;
						} else {
							MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), AnimationEffectName(3331));
							MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), AnimationEffectName((int)shape.AnimationSettings.EntryEffect));
							errors = errors + MaintenanceRunner.FailMessage(856, true, false);
						}
					} else {
						errors = errors + MaintenanceRunner.FailMessage(857, false);
					}
					// Looks for the third picture at 111.375 by 71.37504, with a tolerance of 2 on
					// each side.
					shape = null;
					i = 1;
					while (i <= SlideColorizer.ActivePresentation.Slides[3].Shapes.Count) {
						if (Math.Abs(SlideColorizer.ActivePresentation.Slides[3].Shapes[i].Width - 111.375) < 2) {
							if (Math.Abs(SlideColorizer.ActivePresentation.Slides[3].Shapes[i].Height - 71.37504) < 2) {
								shape = SlideColorizer.ActivePresentation.Slides[3].Shapes[i];
								break;
							}
						}
						i = i + 1;
					}
					if (shape != null) {
						MaintenanceRunner.MarkPassed(861, true, false);
						score = score + 1;
						if (Math.Abs((shape.Top + shape.Height) - 522.8751) < 100) {
							MaintenanceRunner.MarkPassed(858, true, false);
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(858, false);
						}
						if (Math.Abs((shape.Left + shape.Width) - 477.00) < 100) {
							MaintenanceRunner.MarkPassed(859, true, false);
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(859, false);
						}
						if (shape.AnimationSettings.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectFlyFromBottom) {
							MaintenanceRunner.MarkPassed(860, true, false);
							score = score + 1;
						} else {
							MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), AnimationEffectName(3331));
							MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), AnimationEffectName((int)shape.AnimationSettings.EntryEffect));
							errors = errors + MaintenanceRunner.FailMessage(860, true, false);
						}

					} else {
						errors = errors + MaintenanceRunner.FailMessage(861, false);
					}

					// Looks for the fourth picture at either 261 by 189 or 328 by 240. Width
					// tolerance is 5 and height tolerance is 2.
					shape = null;
					i = 1;
					while (i <= SlideColorizer.ActivePresentation.Slides[3].Shapes.Count) {
						if (Math.Abs(SlideColorizer.ActivePresentation.Slides[3].Shapes[i].Width - 261f) < 5) {
							if (Math.Abs(SlideColorizer.ActivePresentation.Slides[3].Shapes[i].Height - 189f) < 2) {
								shape = SlideColorizer.ActivePresentation.Slides[3].Shapes[i];
								break;
							}
						} else if (Math.Abs(SlideColorizer.ActivePresentation.Slides[3].Shapes[i].Width - 328f) < 5) {
							if (Math.Abs(SlideColorizer.ActivePresentation.Slides[3].Shapes[i].Height - 240f) < 2) {
								shape = SlideColorizer.ActivePresentation.Slides[3].Shapes[i];
								break;
							}
						}
						i = i + 1;
					}

					if (shape != null) {
						MaintenanceRunner.MarkPassed(864, true, false);
						score = score + 1;
						if (Math.Abs((shape.Top + shape.Height) - 346f) < 100) {
							MaintenanceRunner.MarkPassed(862, true, false);
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(862, false);
						}
						if (Math.Abs((shape.Left + shape.Width) - 484f) < 100) {
							MaintenanceRunner.MarkPassed(863, true, false);
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(863, false);
						}
					} else {
						errors = errors + MaintenanceRunner.FailMessage(864, false);
					}
					// Resets shapes to its empty 1-based form and collects every right, left, up
					// or down arrow autoshape on slide 3.
					Array.Resize<Microsoft.Office.Interop.PowerPoint.Shape>(ref shapes, 1);
					hits = 0;
					i = 1;
					while (i <= SlideColorizer.ActivePresentation.Slides[3].Shapes.Count) {
						if (SlideColorizer.ActivePresentation.Slides[3].Shapes[i].AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeRightArrow || SlideColorizer.ActivePresentation.Slides[3].Shapes[i].AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeLeftArrow || SlideColorizer.ActivePresentation.Slides[3].Shapes[i].AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeUpArrow || SlideColorizer.ActivePresentation.Slides[3].Shapes[i].AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeDownArrow) {
							hits = hits + 1;
							Array.Resize<Microsoft.Office.Interop.PowerPoint.Shape>(ref shapes, hits + 1);
							shapes[hits] = SlideColorizer.ActivePresentation.Slides[3].Shapes[i];
						}
						i = i + 1;
					}
					// Check 879 needs at least one arrow and check 880 needs exactly three. The
					// per-arrow checks then run for however many arrows exist.
					if (shapes.GetUpperBound(0) > 0) {
						MaintenanceRunner.MarkPassed(879, true, true);
						if (shapes.GetUpperBound(0) == 3) {
							MaintenanceRunner.MarkPassed(880, true, true);
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(880, false);
						}
						// lefts mirrors shapes, holding each Left truncated to int, with slot 0
						// left at 0. Array.Sort sorts slot 0 as well, so the placeholder stays
						// first only while every Left is non-negative.
						int[] lefts = new int[1];
						i = 1;
						while (i <= shapes.GetUpperBound(0)) {
							Array.Resize<int>(ref lefts, i + 1);
							lefts[i] = (int)shapes[i].Left;
							i = i + 1;
						}
						try {
							Array.Sort(lefts);
						}
						catch {
						}
						// Rebuilds shapes in left-to-right order by taking, for each sorted left,
						// the first shape with that truncated Left. Two arrows whose Lefts
						// truncate to the same int both map to the first one. For example, Lefts
						// 400.7, 120.2 and 250.0 give lefts [0,120,250,400] and the order 120.2,
						// 250.0, 400.7.
						Array.Resize<Microsoft.Office.Interop.PowerPoint.Shape>(ref sortedShapes, 1);
						i = 1;
						while (i <= lefts.GetUpperBound(0)) {
							int j = 1;
							while (j <= shapes.GetUpperBound(0)) {
								if (lefts[i] == (int)shapes[j].Left) {
									Array.Resize<Microsoft.Office.Interop.PowerPoint.Shape>(ref sortedShapes, sortedShapes.GetUpperBound(0) + 2);
									sortedShapes[sortedShapes.GetUpperBound(0)] = shapes[j];
									break;
								}
								j = j + 1;
							}
							i = i + 1;
						}
						Array.Resize<Microsoft.Office.Interop.PowerPoint.Shape>(ref shapes, sortedShapes.GetUpperBound(0) + 1);
						i = 1;
						while (i <= sortedShapes.GetUpperBound(0)) {
							shapes[i] = sortedShapes[i];
							i = i + 1;
						}

						// done[0..2] ensures each of the three arrow roles is scored at most once
						// across all iterations. With three arrows, role 1's position is tested at
						// i == 3, role 2's at i == 2 and role 3's at i == 3. Role 1's fill and
						// animation tests always read shapes[1].
						bool[] done = new bool[3];
						sortedShapes = new Microsoft.Office.Interop.PowerPoint.Shape[1];
						i = 1;
						while (i <= shapes.GetUpperBound(0)) {
							bool firstHandled = false;
							bool secondHandled = false;
							if (shapes.GetUpperBound(0) == 3) {
								found = true;
							} else {
								found = false;
							}
							// With fewer than three arrows, role 1 is skipped if the leftmost
							// arrow lies more than 100 to the right of 195.625.
							if (shapes.GetUpperBound(0) < 3 && Convert.ToInt32(lefts[1]) - 195.625f > 100f) {
								found = true;
							}
							if (done[0] == false) {
								if (found == false && i == 1 || (i == 3 && shapes.GetUpperBound(0) == 3)) {
									firstHandled = true;
									done[0] = true;
									if (Math.Abs(shapes[i].Left - 195.625f) < 100f && Math.Abs(shapes[i].Top - 177.125f) < 100f) {
										MaintenanceRunner.MarkPassed(865, true, false);
										score = score + 1;
									} else if (Math.Abs(shapes[i].Left - 454.954) < 100 && Math.Abs(shapes[i].Top - 253.272f) < 100f) {
										MaintenanceRunner.MarkPassed(865, true, false);
										score = score + 1;
									} else {
										errors = errors + MaintenanceRunner.FailMessage(865, false);
									}
									// Checks 866 to 868 require a two-colour gradient, one of
									// three gradient styles, and a gradient variant of 1 or 2.
									if (shapes[1].Fill.GradientColorType == Microsoft.Office.Core.MsoGradientColorType.msoGradientTwoColors) {
										MaintenanceRunner.MarkPassed(866, true, false);
										score = score + 1;
									} else {
										errors = errors + MaintenanceRunner.FailMessage(866, false);
									}
									if ((shapes[1].Fill.GradientStyle == Microsoft.Office.Core.MsoGradientStyle.msoGradientDiagonalDown) || (shapes[1].Fill.GradientStyle == Microsoft.Office.Core.MsoGradientStyle.msoGradientVertical || shapes[1].Fill.GradientStyle == Microsoft.Office.Core.MsoGradientStyle.msoGradientDiagonalUp)) {
										MaintenanceRunner.MarkPassed(867, true, false);
										score = score + 1;
									} else {
										errors = errors + MaintenanceRunner.FailMessage(867, false);
									}
									if (shapes[1].Fill.GradientVariant == 2 || shapes[1].Fill.GradientVariant == 1) {
										MaintenanceRunner.MarkPassed(868, true, false);
										score = score + 1;
									} else {
										errors = errors + MaintenanceRunner.FailMessage(868, false);
									}
									// Under any flag, check 869 accepts any non-zero transparency.
									// Otherwise the value must be strictly greater than 0 and less
									// than 91.
									if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled) {
										if (shapes[1].Fill.Transparency != 0) {
											MaintenanceRunner.MarkPassed(869, true, false);
											score = score + 1;
										} else {
											errors = errors + MaintenanceRunner.FailMessage(869, false);
										}
									} else {
										if (shapes[1].Fill.Transparency > 0 && shapes[1].Fill.Transparency < 91) {
											MaintenanceRunner.MarkPassed(869, true, false);
											score = score + 1;
										} else {
											errors = errors + MaintenanceRunner.FailMessage(869, false);
										}
									}
									if (shapes[1].AnimationSettings.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectBlindsHorizontal || shapes[1].AnimationSettings.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectFlyFromLeft) {
										MaintenanceRunner.MarkPassed(870, true, false);
										score = score + 1;
									} else {
										MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), AnimationEffectName(769));
										MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), AnimationEffectName((int)shapes[1].AnimationSettings.EntryEffect));
										errors = errors + MaintenanceRunner.FailMessage(870, true, false);
									}
								}
							}


							if (shapes.GetUpperBound(0) == 3) {
								found = true;
							} else {
								found = false;
							}
							// With fewer than three arrows, role 2 is skipped in this iteration
							// when role 1 was just handled, or when the arrow is more than 100 off
							// the role-2 target. For example, with two arrows at Left 190 and 380
							// and Top 180 and 360, role 1 takes arrow 1, role 2 takes arrow 2, and
							// role 3 is never scored or failed.
							if ((shapes.GetUpperBound(0) < 3 && (Convert.ToInt32(lefts[i]) - 388.125 > 100 || Math.Abs(shapes[i].Top - 366.875) > 100)) || firstHandled) {
								found = true;
							}
							if (done[1] == false) {
								if (found == false || (i == 2 && shapes.GetUpperBound(0) == 3)) {
									secondHandled = true;
									done[1] = true;
									if (Math.Abs(shapes[i].Left - 388.125) < 100 && Math.Abs(shapes[i].Top - 366.875) < 100) {
										MaintenanceRunner.MarkPassed(871, true, false);
										score = score + 1;
									} else {
										errors = errors + MaintenanceRunner.FailMessage(871, false);
									}
									// Reading TextureName throws on a fill that is not textured,
									// and the catch counts that case as a pass for 872.
									try {
										if (shapes[i].Fill.TextureName.ToString().ToLower() == StringTable.Decode(1180570).ToLower() || shapes[i].Fill.TextureName.ToString().ToLower() == StringTable.Decode(1180595)) {
											MaintenanceRunner.MarkPassed(872, true, false);
											score = score + 1;
										} else {
											errors = errors + MaintenanceRunner.FailMessage(872, false);
										}
									}
									catch {
										MaintenanceRunner.MarkPassed(872, true, false);
										score = score + 1;
									}
									// Check 873 passes when the shadow is visible, or whenever
									// ExportCheckEnabled is set.
									if (shapes[i].Shadow.Visible == Microsoft.Office.Core.MsoTriState.msoTrue || ExportCheckEnabled) {
										MaintenanceRunner.MarkPassed(873, true, false);
										score = score + 1;
									} else {
										errors = errors + MaintenanceRunner.FailMessage(873, false);
									}
									if (shapes[i].AnimationSettings.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectFlyFromBottom) {
										MaintenanceRunner.MarkPassed(874, true, false);
										score = score + 1;
									} else {
										MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), AnimationEffectName(3332));
										MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), AnimationEffectName((int)shapes[i].AnimationSettings.EntryEffect));
										errors = errors + MaintenanceRunner.FailMessage(874, true, false);
									}
								}
							}
							if (shapes.GetUpperBound(0) == 3) {
								found = true;
							} else {
								found = false;
							}
							if (shapes.GetUpperBound(0) < 3 && (firstHandled || secondHandled)) {
								found = true;
							}
							// Role 3 is taken only in an iteration where neither earlier role was
							// handled, or at i == 3 when there are exactly three arrows.
							if (done[2] == false) {
								if (found == false || (i == 3 && shapes.GetUpperBound(0) == 3)) {
									done[2] = true;
									if (Math.Abs(shapes[i].Left - 433.75) < 100 && Math.Abs(shapes[i].Top - 248.625) < 100) {
										MaintenanceRunner.MarkPassed(875, true, false);
										score = score + 1;
									} else {
										errors = errors + MaintenanceRunner.FailMessage(875, false);
									}
									// Under any flag, check 876 needs a solid fill. Otherwise the
									// fill must be the horizontal-brick pattern.
									if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled) {
										if (shapes[i].Fill.Type == Microsoft.Office.Core.MsoFillType.msoFillSolid) {
											MaintenanceRunner.MarkPassed(876, true, false);
											score = score + 1;
										} else {
											errors = errors + MaintenanceRunner.FailMessage(876, false);
										}
									} else {
										if (shapes[i].Fill.Pattern == Microsoft.Office.Core.MsoPatternType.msoPatternHorizontalBrick) {
											MaintenanceRunner.MarkPassed(876, true, false);
											score = score + 1;
										} else {
											errors = errors + MaintenanceRunner.FailMessage(876, false);
										}
									}
									// Under any flag, check 877 is awarded without inspecting the
									// 3-D format.
									if (ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled) {
										score = score + 1;
										MaintenanceRunner.MarkPassed(877, true, false);
									} else {
										if (shapes[i].ThreeD.PresetThreeDFormat == Microsoft.Office.Core.MsoPresetThreeDFormat.msoPresetThreeDFormat11 || shapes[i].ThreeD.PresetThreeDFormat == Microsoft.Office.Core.MsoPresetThreeDFormat.msoPresetThreeDFormat1) {
											MaintenanceRunner.MarkPassed(877, true, false);
											score = score + 1;
										} else {
											errors = errors + MaintenanceRunner.FailMessage(877, false);
										}
									}

									if (shapes[i].AnimationSettings.EntryEffect == Microsoft.Office.Interop.PowerPoint.PpEntryEffect.ppEffectFlyFromRight) {
										MaintenanceRunner.MarkPassed(878, true, false);
										score = score + 1;
									} else {
										MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), AnimationEffectName(3331));
										MaintenanceRunner.AddDetail(false, StringTable.Decode(175447), AnimationEffectName((int)shapes[i].AnimationSettings.EntryEffect));
										errors = errors + MaintenanceRunner.FailMessage(878, true, false);
									}

								}
							}
							i = i + 1;
						}
					} else {
						// With no arrows at all, 880 is marked passed and 879 fails.
						if (shapes.GetUpperBound(0) == 0) {
							MaintenanceRunner.MarkPassed(880, true, true);
							errors = errors + MaintenanceRunner.FailMessage(879, false);
						} else {
							MaintenanceRunner.MarkPassed(879, true, true);
							errors = errors + MaintenanceRunner.FailMessage(880, false);
						}
					}
				}


				// On slide 4, checks 883 and 882 repeat the slide-3 text check against a different
				// reference.
				if (SlideColorizer.ActivePresentation.Slides.Count >= 4) {
					hits = 0;
					found = false;
					i = 1;
					while (i <= SlideColorizer.ActivePresentation.Slides[4].Shapes.Count) {

						if (SlideColorizer.ActivePresentation.Slides[4].Shapes[i].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue) {
							found = true;
							if (SlideColorizer.ActivePresentation.Slides[4].Shapes[i].TextFrame.TextRange.Text.ToString().ToLower() == StringTable.Decode(310162).ToLower()) {
								hits = 1;
								break;
							}
						}
						i = i + 1;
					}
					if (found) {
						MaintenanceRunner.MarkPassed(883, true, false);
						score = score + 1;
						if (hits == 1) {
							MaintenanceRunner.MarkPassed(882, true, false);
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(882, false);
						}
					} else {
						errors = errors + MaintenanceRunner.FailMessage(883, false);
					}



					// Only one ungroup pass runs here. Groups nested more deeply, or skipped
					// because indices shifted, remain grouped.
					i = 1;
					while (i <= SlideColorizer.ActivePresentation.Slides[4].Shapes.Count) {
						try {
							Microsoft.Office.Interop.PowerPoint.ShapeRange ungrouped = SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Ungroup();
						}
						catch {
						}
						i = i + 1;
					}

					// Each of four picture sizes is matched only among shapes without a text
					// frame. Each match is then tested for a bottom-right corner within 40 of its
					// own target.
					hits = 0;
					i = 1;
					while (i <= SlideColorizer.ActivePresentation.Slides[4].Shapes.Count) {
						if (SlideColorizer.ActivePresentation.Slides[4].Shapes[i].HasTextFrame == Microsoft.Office.Core.MsoTriState.msoFalse) {
							if (Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Width - 79.50f) < 0.20f) {
								if (Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Height - 74.25f) < 0.20f) {
									// For example, a 79.5 by 74.25 shape at Left 70 and Top 230
									// has its corner at 149.5 and 304.25. Both are within 40 of
									// 151 and 307.375, so 884 passes. A misplaced shape appends a
									// failure.
									if (Math.Abs((SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Left + Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Width)) - 151f) <= 40f && Math.Abs((SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Top + Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Height)) - 307.375f) <= 40f) {
										MaintenanceRunner.MarkPassed(884, true, false);
										hits = hits + 1;
									} else {
										errors = errors + MaintenanceRunner.FailMessage(884, false);
									}
								}
							}

							if (Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Width - 90f) < 0.20f) {
								if (Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Height - 74.25f) < 0.20f) {
									if (Math.Abs((SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Left + Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Width)) - 312.50f) <= 40f && Math.Abs((SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Top + Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Height)) - 307.25f) <= 40f) {
										MaintenanceRunner.MarkPassed(885, true, false);
										hits = hits + 1;
									} else {
										errors = errors + MaintenanceRunner.FailMessage(885, false);
									}
								}
							}


							if (Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Width - 112.50f) < 0.20f) {
								if (Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Height - 71.25f) < 0.20f) {
									if (Math.Abs((SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Left + Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Width)) - 496.625f) <= 40f && Math.Abs((SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Top + Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Height)) - 305.875f) <= 40f) {
										MaintenanceRunner.MarkPassed(886, true, false);
										hits = hits + 1;
									} else {
										errors = errors + MaintenanceRunner.FailMessage(886, false);
									}
								}
							}


							if (Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Width - 80.25f) < 0.20f) {
								if (Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Height - 70.50f) < 0.20f) {
									if (Math.Abs((SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Left + Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Width)) - 648.50f) <= 40f && Math.Abs((SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Top + Math.Abs(SlideColorizer.ActivePresentation.Slides[4].Shapes[i].Height)) - 305.375f) <= 40f) {
										MaintenanceRunner.MarkPassed(887, true, false);
										hits = hits + 1;
									} else {
										errors = errors + MaintenanceRunner.FailMessage(887, false);
									}
								}
							}
						}
						i = i + 1;
					}
					// hits is capped at 4, so duplicate matching shapes cannot add more than four
					// points. These checks score only through this sum.
					if (hits > 4) {
						hits = 4;
					}
					score = score + hits;
				}



				// Slide 5 must hold exactly two shapes to earn 890, which adds no point. The loop
				// stores the smiley-face autoshape's index in hits and the other shape's index in
				// i. If both shapes are smileys, the later one wins. If neither is, hits stays 0
				// and i stays 1.
				if (SlideColorizer.ActivePresentation.Slides.Count >= 5) {
					hits = 0;
					int index = 0;
					if (SlideColorizer.ActivePresentation.Slides[5].Shapes.Count == 2) {
						MaintenanceRunner.MarkPassed(890, true, false);
						index = 1;
						i = 1;
						while (index <= SlideColorizer.ActivePresentation.Slides[5].Shapes.Count) {
							if (SlideColorizer.ActivePresentation.Slides[5].Shapes[index].AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeSmileyFace) {
								if (index == 2) {
									hits = 2;
									i = 1;
								} else {
									hits = 1;
									i = 2;
								}
							}
							index = index + 1;
						}

						text = "";
						// The non-smiley shape's text has newlines, CleanText changes and spaces
						// removed. It is then compared case-insensitively with one reference and
						// exactly with another.
						text = MaintenanceRunner.Replace(SlideColorizer.ActivePresentation.Slides[5].Shapes[i].TextFrame.TextRange.Text.ToString(), System.Environment.NewLine, "", 1, -1, 1);
						text = MaintenanceRunner.Replace(MaintenanceRunner.CleanText(text, false), MaintenanceRunner.Chr(32), "", 1, -1, 1);

						if (text.ToLower() == StringTable.Decode(1180614).ToLower() || text == StringTable.Decode(1180671)) {
							MaintenanceRunner.MarkPassed(888, true, false);
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(888, false);
						}
						// The hits > 0 guard keeps Shapes[0] from being read, since the collection
						// is 1-based.
						if (hits > 0 && SlideColorizer.ActivePresentation.Slides[5].Shapes[hits].AutoShapeType == Microsoft.Office.Core.MsoAutoShapeType.msoShapeSmileyFace) {
							MaintenanceRunner.MarkPassed(889, true, false);
							score = score + 1;
						} else {
							errors = errors + MaintenanceRunner.FailMessage(889, false);
						}
					} else {
						errors = errors + MaintenanceRunner.FailMessage(890, false);
					}
					// Saving as BMP exports the slides as images under the database path. The file
					// checked next is built from decoded parts plus a suffix chosen by
					// AccessVersion.
					SlideColorizer.ActivePresentation.SaveAs(StateHolder.DatabasePath + StringTable.Decode(1180710), Microsoft.Office.Interop.PowerPoint.PpSaveAsFileType.ppSaveAsBMP, Microsoft.Office.Core.MsoTriState.msoFalse);
					string imageSuffix = "";
					if (StateHolder.AccessVersion == StringTable.Decode(1986)) {
						imageSuffix = StringTable.Decode(1180747);
					} else if (StateHolder.AccessVersion == StringTable.Decode(36425)) {
						imageSuffix = StringTable.Decode(1180766);
					}
					// If the exported image is missing, 891 fails. The outer Slides.Count >= 5
					// guard means the first else branch covers that case.
					if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(1180777) + imageSuffix + StringTable.Decode(1180816))) {
						BitmapSource bitmap = null;
						try {
							bitmap = new BitmapImage(new Uri(StateHolder.DatabasePath + StringTable.Decode(1180777) + imageSuffix + StringTable.Decode(1180816)));
							bool frozen = bitmap.IsFrozen;
						}
						catch {
							bitmap = null;
						}
						if (bitmap != null) {
							// Check 891 reads only the pixel at (0, 0) of the exported image.
							Color pixel = GetPixel(bitmap, 0, 0);
							// Packs the colour into a signed ARGB int. Because A is shifted by 24,
							// any alpha of 128 or more makes the value negative. For example,
							// opaque white packs to -1. The switch accepts a fixed list of packed
							// values.
							int argb = Convert.ToInt32((pixel.A << 24 | (pixel.R << 16) | (pixel.G << 8) | (pixel.B)));
							switch (argb) {
								case 14474439:
								case 16777215:
								case -10574389:
								case -10637874:
								case -3679012:
								case -5395001:
								case -4671276:
								case -10639925:
									MaintenanceRunner.MarkPassed(891, true, false);
									score = score + 1;
									break;
								default:
									errors = errors + MaintenanceRunner.FailMessage(891, false);
									break;
							}
						} else {
							errors = errors + MaintenanceRunner.FailMessage(891, false);
						}
					} else if (SlideColorizer.ActivePresentation.Slides.Count >= 5) {
						errors = errors + MaintenanceRunner.FailMessage(891, false);
					} else if (errors == "") {
						errors = errors + MaintenanceRunner.FailMessage(891, false);
					}
				}
			} else {
				errors = errors + MaintenanceRunner.FailMessage(2506, false);
			}
			// Closes the graded file and opens another path, with the same flag-dependent ending.
			// Afterwards, SlideColorizer.ActivePresentation refers to that second file.
			if (SlideColorizer.ActivePresentation != null) {
				SlideColorizer.ActivePresentation.Close();
			}
			SlideColorizer.ActivePresentation = null;
			bool reopened = OpenPresentation(ref SlideColorizer.ActivePresentation, StateHolder.DatabasePath + StringTable.Decode(1180827) + MaintenanceRunner.Choose(ShadowCheckEnabled || SlideCheckEnabled || ShapeCheckEnabled || ExportCheckEnabled, StringTable.Decode(367282), ""));
			// Cancellation zeroes the score only after all the checks have run and the files have
			// been switched.
			if (SlideColorizer.State.IsCancelled) {
				score = 0;
			}
			// The registry key is built around SlideColorizer.SessionId. If
			// ProcessTextReader.Content is not an integer, int.Parse throws and nothing is
			// written.
			try {
				RegistryHelper.WriteValue(StringTable.Decode(93165) + SlideColorizer.SessionId + StringTable.Decode(1153445), StringTable.Decode(1180890), int.Parse(ProcessTextReader.Content), false);
			}
			catch {
			}
			// Reporting happens only when Kind2 equals a decoded value or IsBatch is set. With no
			// errors and no cancellation, Office sessions are closed, the score becomes the
			// entry's MaxScore, and ResultReporter.Report decides whether that score or 0 is
			// returned.
			if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch) {
				if (errors == "" && SlideColorizer.State.IsCancelled == false) {
					MaintenanceRunner.CloseOfficeSessions();
					score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
					if (ResultReporter.Report(questionId, score, score.ToString() + errors)) {
						return score;
					} else {
						return 0;
					}
				} else {
					// On the failure path, the error text is passed through FinalizeErrors with
					// the shared flags and printed together with the application and presentation.
					// Office sessions are then closed, and execution continues to the second close
					// below.
					errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
					object application = SlideColorizer.PowerPointApp;
					object presentation = SlideColorizer.ActivePresentation;
					MaintenanceRunner.PrintDocument(ref application, ref presentation, errors, score, true, true);
					MaintenanceRunner.CloseOfficeSessions();
				}
			}
			// On every path that does not report, Office sessions are closed and the computed or
			// cancelled score is returned.
			MaintenanceRunner.CloseOfficeSessions();
			return score;
		}
	}
}
