/*
 * Scores one question by inspecting Excel workbooks through COM interop, adding one point per
 * passed check and recording each pass with FindingRecorder under the question number and a
 * finding number. It first resets a folder under the user's application-data directory, then saves
 * and closes the active workbook and reopens a workbook whose path depends on
 * StateHolder.AccessVersion and the four extended-check flags. A pass over every worksheet then
 * tests names, visibility and cell formulas, and on the first sheet also layout and window
 * settings. A second workbook, again chosen by version, is opened so the formulas and row outline
 * levels on its first two sheets can be compared. The total goes to ResultReporter.Report, which
 * may replace it with a stored score.
 */
namespace Validation {
	internal partial class WorkbookValidator {
		 /// <summary>
		 /// Returns the raw count of passed checks, or the stored entry's score when Report returns
		 /// true. Checks sit in their own empty catch blocks, so a COM error or an unexpected cell
		 /// type costs only that check's point and scoring carries on.
		 /// </summary>
		 public static int ScoreWorkbook3 ( int questionNo ) {
			// Runs before any folder or Excel work in this method.
			MaintenanceRunner.Initialize ();

			int score = 0;
				string addInDir = System.Environment.GetFolderPath ( System.Environment.SpecialFolder.ApplicationData );
				// The folder path is the roaming application-data directory followed by a decoded
				// suffix.
				addInDir += StringTable.Decode ( 339851 );
				MaintenanceRunner.PrepareFolder ( addInDir );
				// Deleting recursively and then creating the folder leaves it empty; both failures
				// are swallowed, so if the delete fails the folder keeps its contents, and
				// CreateDirectory does nothing for a folder that already exists.
				try {
					System.IO.Directory.Delete ( addInDir, true );
				} catch { }

				try {
					System.IO.DirectoryInfo dirInfo = System.IO.Directory.CreateDirectory ( addInDir );
				} catch { }

				// k is reused as a loop counter, hits as a flag or tally, matches as a counter and
				// text as scratch space; each is reset before it is reused in the second workbook.
				int k = 0;
				int hits = 0;
				int matches = 0;
				string text = "";
				Microsoft.Office.Interop.Excel.Worksheet sheet = null;
				// Saving and closing comes before the reopen below, so the reopened file holds
				// what was saved here; if no workbook is open, the exception is swallowed.
				try {
					ExcelHost.ActiveWorkbook.Save ();
					ExcelHost.ActiveWorkbook.Close ();
				} catch { }
				try {
					// The version picks between two file names, and Choose receives the OR of the
					// four extended flags together with a decoded suffix and an empty string.
					if ( StateHolder.AccessVersion == StringTable.Decode ( 17179 ) ) {
						// On success finding 16 is recorded; on failure ActiveWorkbook falls back
						// to whatever Excel reports as active, and every later check in the first
						// pass runs against that workbook.
						if ( OpenWorkbook ( ref ExcelHost.ActiveWorkbook, StateHolder.DatabasePath + StringTable.Decode ( 367219 ) + MaintenanceRunner.Choose ( ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour, StringTable.Decode ( 367282 ), "" ) ) ) {
							score = score + 1;
							Diagnostics2.FindingRecorder.Record ( questionNo, 16, true );
						} else {
							ExcelHost.ActiveWorkbook = ExcelHost.Application2.ActiveWorkbook;
						}
					} else {
						if ( OpenWorkbook ( ref ExcelHost.ActiveWorkbook, StateHolder.DatabasePath + StringTable.Decode ( 346732 ) + MaintenanceRunner.Choose ( ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour, StringTable.Decode ( 367282 ), "" ) ) ) {
							score = score + 1;
							Diagnostics2.FindingRecorder.Record ( questionNo, 16, true );
						} else {
							ExcelHost.ActiveWorkbook = ExcelHost.Application2.ActiveWorkbook;
						}
					}
				} catch { }
				try {
					// Application user name must equal one of two decoded values exactly; finding
					// 2.
					if ( ExcelHost.Application2.UserName == StringTable.Decode ( 206738 ) || ExcelHost.Application2.UserName == StringTable.Decode ( 367055 ) ) {
						Diagnostics2.FindingRecorder.Record ( questionNo, 2, true );
						score = score + 1;
					}
				} catch { }
				try {
					// The workbook Author only has to contain one of the same two values as a
					// substring; finding 3.
					if ( ExcelHost.ActiveWorkbook.Author.ToString ().Contains ( StringTable.Decode ( 206738 ) ) || ExcelHost.ActiveWorkbook.Author.ToString ().Contains ( StringTable.Decode ( 367055 ) ) ) {
						Diagnostics2.FindingRecorder.Record ( questionNo, 3, true );
						score = score + 1;
					}
				} catch { }
				try {
					hits = 0;
					// text is set from the sheet name here and read by every block below; if
					// reading Name throws, text keeps the previous sheet's name.
					foreach ( Microsoft.Office.Interop.Excel.Worksheet ws in ExcelHost.ActiveWorkbook.Worksheets ) {
						try {
							text = ws.Name;
							// Three visible sheet names, each paired with its expected formula in
							// row 7, column 1. Every matching sheet adds a point, increments
							// matches and records finding 1 again, so two matching sheets add two
							// points.
							if ( ws.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && text == StringTable.Decode ( 367285 ) ) {
								if ( ( ( object ) ws.Cells [ 7, 1 ].Formula ).ToString () == StringTable.Decode ( 367308 ) ) {
									score = score + 1;
									matches = matches + 1;
									Diagnostics2.FindingRecorder.Record ( questionNo, 1, true );
								}
							} else if ( ws.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && text == StringTable.Decode ( 367321 ) ) {
								if ( ( ( object ) ws.Cells [ 7, 1 ].Formula ).ToString () == StringTable.Decode ( 352916 ) ) {
									score = score + 1;
									matches = matches + 1;
									Diagnostics2.FindingRecorder.Record ( questionNo, 1, true );
								}
							} else if ( ws.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && text == StringTable.Decode ( 367342 ) ) {
								if ( ( ( object ) ws.Cells [ 7, 1 ].Formula ).ToString () == StringTable.Decode ( 353030 ) ) {
									score = score + 1;
									matches = matches + 1;
									Diagnostics2.FindingRecorder.Record ( questionNo, 1, true );
								}
							}
						} catch { }
						try {
							// hits becomes 1 if the name contains one decoded value or equals
							// either of two others; it blocks finding 5 below.
							if ( text.Contains ( StringTable.Decode ( 367367 ) ) ) {
								hits = 1;
							}
							if ( text.Equals ( StringTable.Decode ( 367402 ) ) ) {
								hits = 1;
							}
							if ( text.Equals ( StringTable.Decode ( 367441 ) ) ) {
								hits = 1;
							}
						} catch { }
						try {
							// The same three expected formulas are compared against cell A1 of
							// visible sheets with a second set of names; finding 4.
							if ( ws.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && text == StringTable.Decode ( 47483 ) ) {
								if ( ( ( object ) ws.Cells [ 1, 1 ].Formula ).ToString () == StringTable.Decode ( 367308 ) ) {
									score = score + 1;
									Diagnostics2.FindingRecorder.Record ( questionNo, 4, true );
								}
							} else if ( ws.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && text == StringTable.Decode ( 47443 ) ) {
								if ( ( ( object ) ws.Cells [ 1, 1 ].Formula ).ToString () == StringTable.Decode ( 352916 ) ) {
									score = score + 1;
									Diagnostics2.FindingRecorder.Record ( questionNo, 4, true );
								}
							} else if ( ws.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && text == StringTable.Decode ( 47519 ) ) {
								if ( ( ( object ) ws.Cells [ 1, 1 ].Formula ).ToString () == StringTable.Decode ( 353030 ) ) {
									score = score + 1;
									Diagnostics2.FindingRecorder.Record ( questionNo, 4, true );
								}
							}
						} catch { }
						try {
							// A visible sheet with one of three names must sit at Index 2 (second
							// tab, as Excel indexes from 1) and have an empty A1; finding 6.
							if ( ws.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && text == StringTable.Decode ( 367478 ) && ws.Index == 2 ) {
								if ( ( ( object ) ws.Cells [ 1, 1 ].Formula ).ToString () == "" ) {
									score = score + 1;
									Diagnostics2.FindingRecorder.Record ( questionNo, 6, true );
								}
							} else if ( ws.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && text == StringTable.Decode ( 367505 ) && ws.Index == 2 ) {
								if ( ( ( object ) ws.Cells [ 1, 1 ].Formula ).ToString () == "" ) {
									score = score + 1;
									Diagnostics2.FindingRecorder.Record ( questionNo, 6, true );
								}
							} else if ( ws.Visible == Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && text == StringTable.Decode ( 367532 ) && ws.Index == 2 ) {
								if ( ( ( object ) ws.Cells [ 1, 1 ].Formula ).ToString () == "" ) {
									score = score + 1;
									Diagnostics2.FindingRecorder.Record ( questionNo, 6, true );
								}
							}
						} catch { }
						try {
							// Here the sheet must not be visible, which covers both hidden and
							// very-hidden states, and its row 7, column 1 formula must match;
							// finding 7.
							if ( ws.Visible != Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && text == StringTable.Decode ( 367559 ) ) {
								if ( ( ( object ) ws.Cells [ 7, 1 ].Formula ).ToString () == StringTable.Decode ( 367308 ) ) {
									score = score + 1;
									Diagnostics2.FindingRecorder.Record ( questionNo, 7, true );
								}
							} else if ( ws.Visible != Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && text == StringTable.Decode ( 367596 ) ) {
								if ( ( ( object ) ws.Cells [ 7, 1 ].Formula ).ToString () == StringTable.Decode ( 352916 ) ) {
									score = score + 1;
									Diagnostics2.FindingRecorder.Record ( questionNo, 7, true );
								}
							} else if ( ws.Visible != Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible && text == StringTable.Decode ( 367653 ) ) {
								if ( ( ( object ) ws.Cells [ 7, 1 ].Formula ).ToString () == StringTable.Decode ( 353030 ) ) {
									score = score + 1;
									Diagnostics2.FindingRecorder.Record ( questionNo, 7, true );
								}
							}
						} catch { }
						try {
							// Findings 8 to 15 are checked only on the first sheet in tab order.
							if ( ws.Index == 1 ) {
								try {
									// The tab color is cast to int and compared with a fixed
									// value; finding 8.
									if ( ( int ) ws.Tab.Color == 6299648 ) {
										score = score + 1;
										Diagnostics2.FindingRecorder.Record ( questionNo, 8, true );
									}
								} catch { }
								try {
									// Print area must equal the decoded string exactly; finding 9.
									if ( ws.PageSetup.PrintArea == StringTable.Decode ( 367710 ) ) {
										score = score + 1;
										Diagnostics2.FindingRecorder.Record ( questionNo, 9, true );
									}
								} catch { }
								try {
									// Activating the sheet makes ActiveWindow describe it; the
									// Wait call pauses before the window properties are read.
									ws.Activate ();
									MaintenanceRunner.Wait ( 500 );
									// Panes must be frozen with a split after row 1 and none by
									// column: SplitColumn 0, SplitRow 1, SplitHorizontal 0 and a
									// positive SplitVertical; finding 10.
									if ( ExcelHost.Application2.ActiveWindow.FreezePanes == true ) {
										if ( ExcelHost.Application2.ActiveWindow.SplitColumn == 0 ) {
											if ( ExcelHost.Application2.ActiveWindow.SplitRow == 1 ) {
												if ( ExcelHost.Application2.ActiveWindow.SplitHorizontal == 0 ) {
													if ( ExcelHost.Application2.ActiveWindow.SplitVertical > 0 ) {
														score = score + 1;
														Diagnostics2.FindingRecorder.Record ( questionNo, 10, true );
													}
												}
											}
										}
									}
								} catch { }
								try {
									// Column A width passes within 0.1 of 65, so 64.95 passes and
									// 65.2 fails; finding 11.
									if ( System.Math.Abs ( ( double ) ws.Cells [ 1, 1 ].ColumnWidth - 65 ) <= 0.1 ) {
										score = score + 1;
										Diagnostics2.FindingRecorder.Record ( questionNo, 11, true );
									}
								} catch { }
								try {
									// Window zoom must be exactly 90; finding 12.
									if ( ( double ) ExcelHost.Application2.ActiveWindow.Zoom == 90 ) {
										score = score + 1;
										Diagnostics2.FindingRecorder.Record ( questionNo, 12, true );
									}
								} catch { }
								try {
									// F3 must be empty while E3, B22 and B21 hold their decoded
									// values; all four are needed for finding 13.
									if ( ( ( object ) ws.Cells [ 3, 6 ].Formula ).ToString () == "" ) {
										if ( ( ( object ) ws.Cells [ 3, 5 ].Formula ).ToString () == StringTable.Decode ( 16172 ) ) {
											if ( ( ( object ) ws.Cells [ 22, 2 ].Formula ).ToString () == StringTable.Decode ( 367731 ) ) {
												if ( ( ( object ) ws.Cells [ 21, 2 ].Formula ).ToString () == StringTable.Decode ( 367742 ) ) {
													score = score + 1;
													Diagnostics2.FindingRecorder.Record ( questionNo, 13, true );
												}
											}
										}
									}
								} catch { }
								try {
									// Row 20 must be hidden; finding 14.
									if ( ( bool ) ws.Rows [ 20 ].Hidden == true ) {
										score = score + 1;
										Diagnostics2.FindingRecorder.Record ( questionNo, 14, true );
									}
								} catch { }
								try {
									// B24 and B26 must match their decoded values with B25 empty;
									// finding 15.
									if ( ( ( object ) ws.Cells [ 24, 2 ].Formula ).ToString () == StringTable.Decode ( 367753 ) ) {
										if ( ( ( object ) ws.Cells [ 25, 2 ].Formula ).ToString () == "" ) {
											if ( ( ( object ) ws.Cells [ 26, 2 ].Formula ).ToString () == StringTable.Decode ( 367764 ) ) {
												score = score + 1;
												Diagnostics2.FindingRecorder.Record ( questionNo, 15, true );
											}
										}
									}
								} catch { }
							}
						} catch { }
					}
				} catch { }
				try {
					// Finding 5 needs no flagged sheet name seen, a workbook present and exactly
					// one sheet matched by the first name block; two matching sheets give matches
					// 2 and no point.
					if ( hits == 0 && ExcelHost.ActiveWorkbook != null && matches == 1 ) {
						score = score + 1;
						Diagnostics2.FindingRecorder.Record ( questionNo, 5, true );
					}
				} catch { }
				// The version picks the second file's suffix, with a default for any other
				// version.
				if ( StateHolder.AccessVersion == StringTable.Decode ( 1986 ) ) {
					text = StringTable.Decode ( 260444 );
				} else if ( StateHolder.AccessVersion == StringTable.Decode ( 17179 ) ) {
					text = StringTable.Decode ( 367775 );
				} else if ( StateHolder.AccessVersion == StringTable.Decode ( 2416 ) ) {
					text = StringTable.Decode ( 367794 );
				} else {
					text = StringTable.Decode ( 367823 );
				}

				// If this open fails, every check through finding 28 is skipped and the score so
				// far goes straight to reporting.
				if ( OpenWorkbook ( ref ExcelHost.ActiveWorkbook, StateHolder.DatabasePath + StringTable.Decode ( 80699 ) + text ) ) {
					hits = 0;
					matches = 0;
					text = "";
					// Worksheets is indexed from 1, so this is the first sheet.
					sheet = ( Microsoft.Office.Interop.Excel.Worksheet ) ExcelHost.ActiveWorkbook.Worksheets [ 1 ];

					try {
						// Each cell is normalised the same way before an exact compare: trim,
						// remove one decoded string, replace a second with a third. Formulas that
						// differ only in those parts compare equal. F3 to F7 give findings 17 to
						// 21.
						text = ( ( object ) sheet.Cells [ 3, 6 ].Formula ).ToString ().Trim ();
						text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) );
						if ( text == StringTable.Decode ( 367850 ) ) {
							score = score + 1;
							Diagnostics2.FindingRecorder.Record ( questionNo, 17, true );
						}
					} catch { }
					try {
						text = ( ( object ) sheet.Cells [ 4, 6 ].Formula ).ToString ().Trim ();
						text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) );
						if ( text == StringTable.Decode ( 367897 ) ) {
							score = score + 1;
							Diagnostics2.FindingRecorder.Record ( questionNo, 18, true );
						}
					} catch { }
					try {
						text = ( ( object ) sheet.Cells [ 5, 6 ].Formula ).ToString ().Trim ();
						text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) );
						if ( text == StringTable.Decode ( 367922 ) ) {
							score = score + 1;
							Diagnostics2.FindingRecorder.Record ( questionNo, 19, true );
						}
					} catch { }
					try {
						text = ( ( object ) sheet.Cells [ 6, 6 ].Formula ).ToString ().Trim ();
						text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) );
						if ( text == StringTable.Decode ( 367975 ) ) {
							score = score + 1;
							Diagnostics2.FindingRecorder.Record ( questionNo, 20, true );
						}
					} catch { }
					try {
						text = ( ( object ) sheet.Cells [ 7, 6 ].Formula ).ToString ().Trim ();
						text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) );
						if ( text == StringTable.Decode ( 368008 ) ) {
							score = score + 1;
							Diagnostics2.FindingRecorder.Record ( questionNo, 21, true );
						}
					} catch { }
					try {
						text = ( ( object ) sheet.Cells [ 26, 2 ].Formula ).ToString ().Trim ();
						text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) );
						if ( text == StringTable.Decode ( 368033 ) ) {
							score = score + 1;
							Diagnostics2.FindingRecorder.Record ( questionNo, 22, true );
						}
					} catch { }
					try {
						// The expected B29 formula depends on the version; a version other than
						// these three can never earn finding 23.
						text = ( ( object ) sheet.Cells [ 29, 2 ].Formula ).ToString ().Trim ();
						text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) );
						if ( StateHolder.AccessVersion == StringTable.Decode ( 1986 ) ) {
							if ( text == StringTable.Decode ( 368058 ) ) {
								score = score + 1;
								Diagnostics2.FindingRecorder.Record ( questionNo, 23, true );
							}
						} else if ( StateHolder.AccessVersion == StringTable.Decode ( 36425 ) ) {
							if ( text == StringTable.Decode ( 368103 ) ) {
								score = score + 1;
								Diagnostics2.FindingRecorder.Record ( questionNo, 23, true );
							}
						} else if ( StateHolder.AccessVersion == StringTable.Decode ( 17179 ) ) {
							if ( text == StringTable.Decode ( 368126 ) ) {
								score = score + 1;
								Diagnostics2.FindingRecorder.Record ( questionNo, 23, true );
							}
						}
					} catch { }
					try {
						text = ( ( object ) sheet.Cells [ 30, 2 ].Formula ).ToString ().Trim ();
						text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) );
						if ( text == StringTable.Decode ( 368149 ) ) {
							score = score + 1;
							Diagnostics2.FindingRecorder.Record ( questionNo, 24, true );
						}
					} catch { }
					try {
						// The two version tests are complementary, so exactly one list of accepted
						// C2 formulas applies: two choices for one version, four for all others;
						// finding 25.
						text = ( ( object ) sheet.Cells [ 2, 3 ].Formula ).ToString ().Trim ();
						text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) );
						if ( StateHolder.AccessVersion == StringTable.Decode ( 36425 ) ) {
							if ( text == StringTable.Decode ( 368192 ) || text == StringTable.Decode ( 368211 ) ) {
								score = score + 1;
								Diagnostics2.FindingRecorder.Record ( questionNo, 25, true );
							}
						}
						if ( StateHolder.AccessVersion != StringTable.Decode ( 36425 ) ) {
							if ( text == StringTable.Decode ( 368228 ) || text == StringTable.Decode ( 368245 ) || text == StringTable.Decode ( 368262 ) || text == StringTable.Decode ( 368281 ) ) {
								score = score + 1;
								Diagnostics2.FindingRecorder.Record ( questionNo, 25, true );
							}
						}
					} catch { }
					try {
						matches = 0;
						// Rows 3 to 26 are 24 cells, and finding 26 needs all 24 to match. The
						// expected text is built around the row number, e.g. for k = 5 a prefix,
						// "5" and a suffix; this normalisation also removes one more decoded
						// string. continue skips the second version test, which could not match
						// anyway.
						for ( k = 3; k <= 26; k++ ) {
							text = ( ( object ) sheet.Cells [ k, 3 ].Formula ).ToString ().Trim ();
							text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) ).Replace ( StringTable.Decode ( 92920 ), "" );
							if ( StateHolder.AccessVersion != StringTable.Decode ( 36425 ) ) {
								if ( text == StringTable.Decode ( 368300 ) + k.ToString () + StringTable.Decode ( 368305 ) || text == StringTable.Decode ( 368314 ) + k.ToString () ) {
									matches++;
									continue;
								}
							}
							if ( StateHolder.AccessVersion == StringTable.Decode ( 36425 ) ) {
								if ( text == StringTable.Decode ( 368300 ) + k.ToString () + StringTable.Decode ( 368327 ) ) {
									matches++;
								}
							}
						}
						if ( matches == 24 ) {
							score = score + 1;
							Diagnostics2.FindingRecorder.Record ( questionNo, 26, true );
						}
					} catch { }

					// summed records whether finding 27 was awarded and picks which outline layout
					// the next block expects.
					bool summed = false;
					try {
						sheet = ( Microsoft.Office.Interop.Excel.Worksheet ) ExcelHost.ActiveWorkbook.Worksheets [ 2 ];
						// The total-row checks run only when the second sheet's
						// ConsolidationFunction is xlSum.
						if ( sheet.ConsolidationFunction == Microsoft.Office.Interop.Excel.XlConsolidationFunction.xlSum ) {
							matches = 0;
							// totalRows lists the rows holding totals in column E, per version.
							// With the ten-entry list, the first row 5 is compared against a
							// formula built from row 2 to 4; firstRow then becomes 6, and the same
							// cell is also compared against the range 6 to 14, ending just above
							// the next entry 15.
							int [ ] totalRows = new int [ 0 ];
							if ( StateHolder.AccessVersion == StringTable.Decode ( 1986 ) ) {
								totalRows = new int [ 10 ] { 5, 15, 18, 28, 37, 39, 46, 59, 64, 73 };
							} else {
								totalRows = new int [ 11 ] { 15, 26, 36, 50, 68, 3, 17, 28, 38, 52, 70 };
							}
							int firstRow = 2;
							// Each row is read and compared inside its own try, so an error on one
							// entry skips only that entry's comparisons.
							for ( k = 0; k < totalRows.Length; k++ ) {
								try {
									text = ( ( object ) sheet.Cells [ totalRows [ k ], 5 ].Formula ).ToString ().Trim ();
									text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) );
									if ( text == StringTable.Decode ( 368336 ) + firstRow.ToString () + StringTable.Decode ( 368363 ) + ( totalRows [ k ] - 1 ).ToString () + StringTable.Decode ( 16030 ) ) {
										matches++;
									}
									firstRow = totalRows [ k ] + 1;
									if ( text == StringTable.Decode ( 368336 ) + firstRow.ToString () + StringTable.Decode ( 368363 ) + ( totalRows [ k + 1 ] - 1 ).ToString () + StringTable.Decode ( 16030 ) ) {
										matches++;
									}
								} catch { }
							}

							// For that version, all ten totals must match before E74 is compared
							// with a formula built from the last total row minus one, 73 - 1 = 72.
							if ( StateHolder.AccessVersion == StringTable.Decode ( 1986 ) && matches == 10 ) {
								text = ( ( object ) sheet.Cells [ 74, 5 ].Formula ).ToString ().Trim ();
								text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) );
								if ( text == StringTable.Decode ( 368368 ) + ( totalRows [ totalRows.Length - 1 ] - 1 ).ToString () + StringTable.Decode ( 16030 ) ) {
									score = score + 1;
									summed = true;
									Diagnostics2.FindingRecorder.Record ( questionNo, 27, true );
								}
							} else if ( matches == 5 ) {
								try {
									text = ( ( object ) sheet.Cells [ 69, 5 ].Formula ).ToString ().Trim ();
									text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) );
									if ( text == StringTable.Decode ( 368368 ) + ( totalRows [ 4 ] - 1 ).ToString () + StringTable.Decode ( 16030 ) ) {
										score = score + 1;
										summed = true;
										Diagnostics2.FindingRecorder.Record ( questionNo, 27, true );
									} else {
										text = ( ( object ) sheet.Cells [ 2, 5 ].Formula ).ToString ().Trim ();
										text = text.Replace ( StringTable.Decode ( 20656 ), "" ).Replace ( StringTable.Decode ( 22459 ), StringTable.Decode ( 32127 ) );
										if ( text == StringTable.Decode ( 368401 ) + ( totalRows [ 10 ] - 1 ).ToString () + StringTable.Decode ( 16030 ) ) {
											score = score + 1;
											summed = true;
											Diagnostics2.FindingRecorder.Record ( questionNo, 27, true );
										}
									}
								} catch { }
							}
						}
					} catch { }
					// Rows 18 to 29 give 12 tests (row 18, rows 19 to 28, row 29), and finding 28
					// needs all 12. An exception stops the count early, so hits stays below 12.
					try {
						sheet = ( Microsoft.Office.Interop.Excel.Worksheet ) ExcelHost.ActiveWorkbook.Worksheets [ 2 ];
						hits = 0;
						// After finding 27 the outline must be one level deeper: row 18 at level 2
						// (or 3 for versions other than the one named), rows 19 to 28 at 3 or
						// more, and row 29 at 3.
						if ( summed == true ) {
							try {
								if ( ( double ) ( ( Microsoft.Office.Interop.Excel.Range ) sheet.Rows [ 18 ] ).OutlineLevel == 2 || StateHolder.AccessVersion != StringTable.Decode ( 1986 ) && ( double ) ( ( Microsoft.Office.Interop.Excel.Range ) sheet.Rows [ 18 ] ).OutlineLevel == 3 ) {
									hits = hits + 1;
								}
								for ( k = 19; k <= 28; k++ ) {
									if ( ( double ) ( ( Microsoft.Office.Interop.Excel.Range ) sheet.Rows [ k ] ).OutlineLevel >= 3 ) {
										hits = hits + 1;
									}
								}
								if ( ( double ) ( ( Microsoft.Office.Interop.Excel.Range ) sheet.Rows [ 29 ] ).OutlineLevel == 3 ) {
									hits = hits + 1;
								}
							} catch { }
						} else {
							// Without finding 27 the expected levels are 1 for row 18, exactly 2
							// for rows 19 to 28 and 1 for row 29.
							try {
								if ( ( double ) ( ( Microsoft.Office.Interop.Excel.Range ) sheet.Rows [ 18 ] ).OutlineLevel == 1 ) {
									hits = hits + 1;
								}
								for ( k = 19; k <= 28; k++ ) {
									if ( ( double ) ( ( Microsoft.Office.Interop.Excel.Range ) sheet.Rows [ k ] ).OutlineLevel == 2 ) {
										hits = hits + 1;
									}
								}
								if ( ( double ) ( ( Microsoft.Office.Interop.Excel.Range ) sheet.Rows [ 29 ] ).OutlineLevel == 1 ) {
									hits = hits + 1;
								}
							} catch { }
						}
						if ( hits == 12 ) {
							score = score + 1;
							Diagnostics2.FindingRecorder.Record ( questionNo, 28, true );
						}
					} catch { }

				}
				// Report receives the question, the score and its text; when it returns true, the
				// return value becomes the score stored in DynamicBinder.Entries at
				// StateHolder.ResultIndex.
				if ( ResultReporter.Report ( questionNo, score, score.ToString ().Trim () ) == true ) {
					score = DynamicBinder.Entries [ StateHolder.ResultIndex ].Score;
					return score;
				}
			return score;
		}
	}
}
