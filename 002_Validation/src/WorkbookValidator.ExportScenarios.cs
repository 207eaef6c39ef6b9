/*
 * Grades a workbook task by awarding points for checks on a worksheet's what-if scenarios and on
 * two result sheets, then returns a score. It resets a folder under the user's application-data
 * directory, closes the workbook held in ExcelHost.ActiveWorkbook, and opens a workbook whose path
 * depends on StateHolder.AccessVersion and on the four ExtendedCheck flags. Each check either adds
 * one point to d and calls MaintenanceRunner.MarkPassed with an item number, or appends that
 * item's FailMessage text to q. Whether d is returned as counted, zeroed, or replaced by a maximum
 * score depends on RunOptions.PerformanceMode, StateHolder.Kind2, StateHolder.IsBatch and whether
 * q stayed empty.
 */
using System;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Returns the score for this task; taskNumber is used only when the result is passed to
        /// ResultReporter.Report in the batch path.
        /// </summary>
        public static int ExportScenarios ( int taskNumber )
        {
            // Running score. Each passed check adds one point, and nine increments are reachable,
            // so a fully passing workbook counts d = 9 before the final branches may replace it.
            int d = 0;

            // The working folder is the roaming application-data path with a decoded suffix
            // appended directly, so that suffix has to carry its own path separator.
            System.String e =
                System.Environment.GetFolderPath ( System.Environment.SpecialFolder.ApplicationData ) ;

            e = e +
                StringTable.Decode ( 339851 ) ;
            
            // The folder is prepared, deleted recursively and then created again, so every run
            // starts from an empty folder. Errors from the delete and the create are ignored,
            // which also covers a folder that does not exist yet.
            MaintenanceRunner.PrepareFolder ( e ) ;

            try
              {
              System.IO.Directory.Delete (e, true);
              }
            catch
              {
              }
            
            try
              {
              System.IO.Directory.CreateDirectory ( e ) ;
              }
            catch
              {
              }

            // k is the loop counter reused by all three scenario scans. q collects failure texts
            // and is tested for emptiness at the end. s is rebound to each worksheet being
            // checked.
            System.Int32 k = 0;
            System.String q = "";
            Microsoft.Office.Interop.Excel._Worksheet s = null;
            // v is a workbook-path fragment and x is the scenario sheet name, chosen by product
            // version. If the version matches neither value, both stay empty: the path gets no
            // fragment and HasSheet is asked for an empty name.
            System.String v = "";
            System.String x = "";

            if ( StateHolder.AccessVersion == StringTable.Decode ( 1986 ) )
              {
              v = StringTable.Decode ( 36412 ) ;
              x = StringTable.Decode ( 404727 ) ;
              }
            else if ( StateHolder.AccessVersion == StringTable.Decode ( 36425 ) )
              {
              v = StringTable.Decode ( 36430 ) ;
              x = StringTable.Decode ( 278474 ) ;
              }

            // failed is set only when a scenario whose name matches is found with a wrong first
            // value. found is reset before each of the three scans.
            System.Boolean failed = false ;
            System.Boolean found = false ;

            try
              {
              // The active workbook is saved only when String.Compare, a culture-sensitive
              // comparison, ranks its Path at or after the database path plus a decoded suffix. A
              // failure in the cast, the comparison or the save is swallowed.
              if ( System.String.Compare
                     (
                     ( ( Microsoft.Office.Interop.Excel._Workbook ) ExcelHost.ActiveWorkbook ).Path ,
                     StateHolder.DatabasePath +
                     StringTable.Decode ( 269696 )
                     ) >= 0 )
                {
                ( ( Microsoft.Office.Interop.Excel._Workbook ) ExcelHost.ActiveWorkbook ).Save ( ) ;
                }
              }
            catch
              {
              }
            
            // The workbook is closed without saving changes, with the optional arguments left as
            // Missing.Value. The field is cleared afterwards so the handle to the closed workbook
            // is not left in the shared field that OpenWorkbook receives by ref.
            try
              {
              ( ( Microsoft.Office.Interop.Excel._Workbook ) ExcelHost.ActiveWorkbook ).Close ( false , System.Reflection.Missing.Value , System.Reflection.Missing.Value ) ;
              }
            catch
              {
              }

            ExcelHost.ActiveWorkbook = null ;
            
            // The path is the database path, a decoded fragment, the version fragment v, another
            // fragment and, only when any extended-check flag is set, one more decoded fragment.
            // If opening fails, no check runs and the else branch finalizes q.
            if ( OpenWorkbook
                   (
                   ref ExcelHost.ActiveWorkbook ,
                   StateHolder.DatabasePath +
                   StringTable.Decode ( 80699 ) +
                   v +
                   StringTable.Decode ( 80739 ) +
                   MaintenanceRunner.Choose
                     (
                     ExtendedCheckOne || ExtendedCheckTwo || ( ExtendedCheckThree || ExtendedCheckFour ) ,
                     StringTable.Decode ( 2656 ) ,
                     ""
                     )
                   ) )
              {
              // PrepareWorkbook runs on the newly opened workbook before any sheet is read. The
              // score and message buffer are reset here, and ProcessTextReader.Content and
              // lastDetail both get the same decoded text.
              PrepareWorkbook ( ref ExcelHost.ActiveWorkbook ) ;
              d = 0 ;

              ProcessTextReader.Content = StringTable.Decode ( 16172 ) ;
              q = "" ;
              ProcessTextReader.lastDetail = StringTable.Decode ( 16172 ) ;
            
              // The scenario sheet is looked up in the application's ActiveWorkbook. The result
              // sheets below are looked up in Workbooks[1], the first workbook in the
              // application's collection.
              if ( HasSheet
                     (
                     ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).ActiveWorkbook ,
                     x
                     )
                 )
                {
                MaintenanceRunner.MarkPassed
                  (
                  2232 ,
                  true ,
                  true
                  ) ;
              
                // Sheets is indexed by name here, so x must match the sheet name that HasSheet
                // just confirmed.
                s = ( Microsoft.Office.Interop.Excel._Worksheet )
                    ( ( Microsoft.Office.Interop.Excel._Workbook )
                      ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).ActiveWorkbook ).Sheets
                      [
                      x
                      ];

                // Calling Scenarios with Missing.Value returns the whole collection. Exactly three
                // scenarios are required: with two or four, none of the three scans runs and only
                // item 2227's failure is recorded.
                if ( ( ( Microsoft.Office.Interop.Excel.Scenarios ) s.Scenarios ( System.Reflection.Missing.Value ) ).Count == 3 )
                  {
                  MaintenanceRunner.MarkPassed
                    (
                    2227 ,
                    true ,
                    false
                    ) ;
                  d ++ ;

                  found = false ;

                  // Excel collections are 1-based, so k runs from 1 to Count. Count is read again
                  // on each pass through the COM object.
                  for ( k = 1 ; k <= ( ( Microsoft.Office.Interop.Excel.Scenarios ) s.Scenarios ( System.Reflection.Missing.Value ) ).Count ; k ++ )
                    {
                    Microsoft.Office.Interop.Excel.Scenario scenario = ( Microsoft.Office.Interop.Excel.Scenario ) s.Scenarios ( k ) ;

                    // A scenario qualifies if its name contains either of two decoded tokens,
                    // according to MaintenanceRunner.InStr returning a positive position. The
                    // remaining arguments, 1 and 1, are the start position and the compare mode
                    // passed through unchanged.
                    if (
                        MaintenanceRunner.InStr ( 1 , scenario.Name.ToString ( ) , StringTable.Decode ( 406056 ) , 1 ) > 0
                        ||
                        MaintenanceRunner.InStr ( 1 , scenario.Name.ToString ( ) , StringTable.Decode ( 406069 ) , 1 ) > 0
                       )
                      {
                      // Only the first qualifying scenario is judged, because both outcomes below
                      // end with a break. A second scenario with a matching name is never
                      // examined.
                      found = true ;
                    
                      // get_Values(1) is the value of the scenario's first changing cell. Its text
                      // has one decoded substring replaced by another before an exact,
                      // case-sensitive comparison with the expected text.
                      if ( scenario.get_Values ( 1 ).ToString ( ).Replace
                                                                (
                                                                StringTable.Decode ( 33192 ) ,
                                                                StringTable.Decode ( 1005 )
                                                                ) ==
                           StringTable.Decode ( 406082 ) )
                        {
                        // In this first scan, a match adds a point but adds no detail and does not
                        // mark item 2223, unlike the two scans below.
                        d ++ ;
                        break ;
                        }

                      // On a wrong value, the scenario name is added as a detail, failed is set so
                      // item 2223 is not marked passed at the end, and item 2223's failure text is
                      // appended to q.
                      MaintenanceRunner.AddDetail
                        (
                          true ,
                          StringTable.Decode ( 175424 ) ,
                          scenario.Name.ToString ( )
                        );
                    
                      failed = true ;

                      q = q +
                          MaintenanceRunner.FailMessage
                            (
                            2223 ,
                            true ,
                            false ,
                            - 1
                            );

                      break ;
                      }
                    }

                  // Item 2224 depends only on whether a suitably named scenario exists, not on its
                  // value. A scenario with the right name and the wrong value therefore still
                  // gains this point but fails item 2223.
                  if ( found )
                    {
                    MaintenanceRunner.MarkPassed
                      (
                      2224 ,
                      true ,
                      false
                      ) ;

                    d ++ ;
                    }
                  else
                    {
                    q = q +
                        MaintenanceRunner.FailMessage
                          (
                            2224 ,
                            false ,
                            false ,
                            - 1
                          );
                    }
                
                  found = false ;

                  // The second scan has the same structure with its own name tokens and expected
                  // value. Here a match also records the name as a detail and marks item 2223
                  // passed.
                  for ( k = 1 ; k <= ( ( Microsoft.Office.Interop.Excel.Scenarios ) s.Scenarios ( System.Reflection.Missing.Value ) ).Count ; k ++ )
                    {
                    Microsoft.Office.Interop.Excel.Scenario scenario = ( Microsoft.Office.Interop.Excel.Scenario ) s.Scenarios ( k ) ;

                    if (
                        MaintenanceRunner.InStr ( 1 , scenario.Name.ToString ( ) , StringTable.Decode ( 406091 ) , 1 ) > 0
                        ||
                        MaintenanceRunner.InStr ( 1 , scenario.Name.ToString ( ) , StringTable.Decode ( 406104 ) , 1 ) > 0
                       )
                      {
                      found = true ;
                    
                      if (
                          scenario.get_Values ( 1 ).ToString ( ).Replace
                                                             (
                                                             StringTable.Decode ( 33192 ) ,
                                                             StringTable.Decode ( 1005 )
                                                             ) ==
                          StringTable.Decode ( 406117 )
                        )
                        {
                        MaintenanceRunner.AddDetail
                          (
                            true ,
                            StringTable.Decode ( 175424 ) ,
                            scenario.Name.ToString ( )
                          );

                        MaintenanceRunner.MarkPassed
                          (
                          2223 ,
                          true ,
                          false
                          ) ;

                        d ++ ;
                        break ;
                        }
                    
                      MaintenanceRunner.AddDetail
                        (
                        true ,
                        StringTable.Decode ( 175424 ) ,
                        scenario.Name.ToString ( )
                        );
                    
                      failed = true ;

                      q = q +
                          MaintenanceRunner.FailMessage
                            (
                            2223 ,
                            true ,
                            false ,
                            - 1
                            );

                      break ;
                      }
                    }

                  // Item 2225 scores the existence of the second named scenario, independent of
                  // its value.
                  if ( found )
                    {
                    MaintenanceRunner.MarkPassed
                      (
                      2225 ,
                      true ,
                      false
                      ) ;

                    d ++ ;
                    }
                  else
                    {
                    q = q +
                        MaintenanceRunner.FailMessage
                          (
                          2225 ,
                          false ,
                          false ,
                          - 1
                          );
                    }

                  found = false ;

                  for ( k = 1 ; k <= ( ( Microsoft.Office.Interop.Excel.Scenarios ) s.Scenarios ( System.Reflection.Missing.Value ) ).Count ; k ++ )
                    {
                    Microsoft.Office.Interop.Excel.Scenario scenario = ( Microsoft.Office.Interop.Excel.Scenario ) s.Scenarios ( k ) ;

                    // The nested negative tests skip any scenario whose name contains neither
                    // token. This is the same filter as in the first two scans, written as a
                    // continue.
                    if (
                        MaintenanceRunner.InStr ( 1 , scenario.Name.ToString ( ) , StringTable.Decode ( 406126 ) , 1 ) <= 0 )
                      {
                      if (
                          MaintenanceRunner.InStr ( 1 , scenario.Name.ToString ( ) , StringTable.Decode ( 406139 ) , 1 ) <= 0 )
                        {
                        continue ;
                        }
                      }
                  
                    found = true ;
                  
                    // The third scenario's first changing value is normalised the same way and
                    // compared with its own expected text, which is the last of the three values
                    // checked.
                    if ( scenario.get_Values ( 1 ).ToString ( ).Replace
                                                              (
                                                              StringTable.Decode ( 33192 ) ,
                                                              StringTable.Decode ( 1005 )
                                                              ) ==
                         StringTable.Decode ( 406152 ) )
                      {
                      MaintenanceRunner.AddDetail
                        (
                          true ,
                          StringTable.Decode ( 175424 ) ,
                          scenario.Name.ToString ( )
                        );

                      MaintenanceRunner.MarkPassed
                        (
                        2223 ,
                        true ,
                        false
                        ) ;

                      d ++ ;
                      break ;
                      }

                    MaintenanceRunner.AddDetail
                      (
                        true ,
                        StringTable.Decode ( 175424 ) ,
                        scenario.Name.ToString ( )
                      );
                  
                    failed = true ;

                    q = q +
                        MaintenanceRunner.FailMessage
                          (
                          2223 ,
                          true ,
                          false ,
                          - 1
                          );

                    break ;
                    }

                  // Item 2226 scores the existence of the third named scenario. The next two
                  // blocks run whether or not the scenario sheet passed.
                  if ( found )
                    {
                    MaintenanceRunner.MarkPassed
                      (
                      2226 ,
                      true ,
                      false
                      ) ;

                    d ++ ;
                    }
                  else
                    {
                    q = q +
                        MaintenanceRunner.FailMessage
                          (
                          2226 ,
                          false ,
                          false ,
                          - 1
                          );
                    }
                  }
                else
                  {
                  q = q +
                      MaintenanceRunner.FailMessage
                        (
                        2227 ,
                        false ,
                        false ,
                        - 1
                        );
                  }

                // The summary sheet may have either of two names; the version's own name is read
                // when present, otherwise the other. If the version matches neither, s stays null and
                // CellText throws.
                if ( HasSheet
                       (
                       ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).Workbooks
                       [
                       1
                       ] ,
                       StringTable.Decode ( 379407 )
                       )
                   ||
                   HasSheet
                     (
                     ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).Workbooks
                     [
                     1
                     ] ,
                     StringTable.Decode ( 379438 )
                     )
                 )
                  {
                  MaintenanceRunner.MarkPassed
                    (
                    2229 ,
                    true ,
                    false
                    ) ;
                
                  s = null ;

                  if ( StateHolder.AccessVersion == StringTable.Decode ( 1986 ) )
                    s = ( Microsoft.Office.Interop.Excel._Worksheet )
                        ( ( Microsoft.Office.Interop.Excel._Workbook )
                          ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).Workbooks[1] ).Sheets
                          [
                          HasSheet ( ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).Workbooks [ 1 ] , StringTable.Decode ( 379407 ) ) ? StringTable.Decode ( 379407 ) : StringTable.Decode ( 379438 )
                          ];
                  else if ( StateHolder.AccessVersion == StringTable.Decode ( 36425 ) )
                    s = ( Microsoft.Office.Interop.Excel._Worksheet )
                        ( ( Microsoft.Office.Interop.Excel._Workbook )
                          ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).Workbooks[1] ).Sheets
                          [
                          HasSheet ( ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).Workbooks [ 1 ] , StringTable.Decode ( 379438 ) ) ? StringTable.Decode ( 379438 ) : StringTable.Decode ( 379407 )
                          ];
                
                  // The six cells must all match one of two complete sets of values; mixing values
                  // from both sets fails. The second set reuses the three expected texts from the
                  // scenario scans at its first, third and fifth addresses. Each CellText call
                  // reads Excel again, and the || short-circuits, so the second set is read only
                  // when the first fails.
                  if ( (
                         CellText ( s , StringTable.Decode ( 406161 ) ) == StringTable.Decode ( 406166 ) &&
                         CellText ( s , StringTable.Decode ( 406175 ) ) == StringTable.Decode ( 406180 ) &&
                         CellText ( s , StringTable.Decode ( 406199 ) ) == StringTable.Decode ( 406204 ) &&
                         CellText ( s , StringTable.Decode ( 406213 ) ) == StringTable.Decode ( 406218 ) &&
                         CellText ( s , StringTable.Decode ( 406237 ) ) == StringTable.Decode ( 406242 ) &&
                         CellText ( s , StringTable.Decode ( 406251 ) ) == StringTable.Decode ( 406256 )
                       )
                       ||
                       (
                         CellText ( s , StringTable.Decode ( 406161 ) ) == StringTable.Decode ( 406082 ) &&
                         CellText ( s , StringTable.Decode ( 406175 ) ) == StringTable.Decode ( 406275 ) &&
                         CellText ( s , StringTable.Decode ( 406199 ) ) == StringTable.Decode ( 406117 ) &&
                         CellText ( s , StringTable.Decode ( 406213 ) ) == StringTable.Decode ( 406294 ) &&
                         CellText ( s , StringTable.Decode ( 406237 ) ) == StringTable.Decode ( 406152 ) &&
                         CellText ( s , StringTable.Decode ( 406251 ) ) == StringTable.Decode ( 406313 )
                       ) )
                    {
                    // One point for a summary sheet whose cells match either set. If the sheet is
                    // present but the cells differ, item 2229 has already been marked passed and
                    // only item 2228 fails.
                    MaintenanceRunner.MarkPassed
                      (
                      2228 ,
                      true ,
                      false
                      ) ;

                    d ++ ;
                    }
                  else
                    {
                    q = q +
                        MaintenanceRunner.FailMessage
                          (
                          2228 ,
                          false ,
                          false ,
                          - 1
                          );
                    }
                  }
                else
                  {
                  q = q +
                      MaintenanceRunner.FailMessage
                        (
                        2229 ,
                        false ,
                        false ,
                        - 1
                        );
                  }

                // The second result sheet also has two accepted names. The same version-based
                // choice follows, so for an unmatched version s stays null here as well.
                if ( HasSheet
                       (
                       ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).Workbooks
                         [
                         1
                         ] ,
                         StringTable.Decode ( 406332 ) )
                   ||
                   HasSheet
                     (
                     ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).Workbooks
                       [
                       1
                       ] ,
                       StringTable.Decode ( 406391 )
                       )
                  )
                  {
                  MaintenanceRunner.MarkPassed
                    (
                    2231 ,
                    true ,
                    false
                    ) ;
                
                  s = null ;

                  if ( StateHolder.AccessVersion == StringTable.Decode ( 1986 ) )
                    s = ( Microsoft.Office.Interop.Excel._Worksheet )
                        ( ( Microsoft.Office.Interop.Excel._Workbook )
                          ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).Workbooks[1] ).Sheets
                          [
                          HasSheet ( ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).Workbooks [ 1 ] , StringTable.Decode ( 406332 ) ) ? StringTable.Decode ( 406332 ) : StringTable.Decode ( 406391 )
                          ];
                  else if ( StateHolder.AccessVersion == StringTable.Decode ( 36425 ) )
                    s = ( Microsoft.Office.Interop.Excel._Worksheet )
                        ( ( Microsoft.Office.Interop.Excel._Workbook )
                          ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).Workbooks[1] ).Sheets
                          [
                          HasSheet ( ( ( Microsoft.Office.Interop.Excel._Application ) ExcelHost.Application2 ).Workbooks [ 1 ] , StringTable.Decode ( 406391 ) ) ? StringTable.Decode ( 406391 ) : StringTable.Decode ( 406332 )
                          ];

                  System.Boolean passed ;

                  // With any extended-check flag set, three cells are read at one trio of
                  // addresses; otherwise at a different trio that shares two addresses in other
                  // positions. Both branches accept the same two triples of expected values, which
                  // are the second, fourth and sixth values of the two summary sets.
                  if ( ExtendedCheckOne || ExtendedCheckTwo || ExtendedCheckThree || ExtendedCheckFour )
                    {
                    passed = (
                               CellText ( s , StringTable.Decode ( 404262 ) ) == StringTable.Decode ( 406180 ) &&
                               CellText ( s , StringTable.Decode ( 406430 ) ) == StringTable.Decode ( 406218 ) &&
                               CellText ( s , StringTable.Decode ( 379105 ) ) == StringTable.Decode ( 406256 )
                             )
                             ||
                             (
                               CellText ( s , StringTable.Decode ( 404262 ) ) == StringTable.Decode ( 406275 ) &&
                               CellText ( s , StringTable.Decode ( 406430 ) ) == StringTable.Decode ( 406294 ) &&
                               CellText ( s , StringTable.Decode ( 379105 ) ) == StringTable.Decode ( 406313 )
                             ) ;
                    }
                  else
                    {
                    passed = (
                               CellText ( s , StringTable.Decode ( 406430 ) ) == StringTable.Decode ( 406180 ) &&
                               CellText ( s , StringTable.Decode ( 379105 ) ) == StringTable.Decode ( 406218 ) &&
                               CellText ( s , StringTable.Decode ( 406435 ) ) == StringTable.Decode ( 406256 )
                             )
                             ||
                             (
                               CellText ( s , StringTable.Decode ( 406430 ) ) == StringTable.Decode ( 406275 ) &&
                               CellText ( s , StringTable.Decode ( 379105 ) ) == StringTable.Decode ( 406294 ) &&
                               CellText ( s , StringTable.Decode ( 406435 ) ) == StringTable.Decode ( 406313 )
                             ) ;
                    }

                  // One point for item 2230. The outcome of the result sheet does not affect item
                  // 2223 or the failed flag.
                  if ( passed )
                    {
                    MaintenanceRunner.MarkPassed
                      (
                      2230 ,
                      true ,
                      false
                      ) ;
                    d ++ ;
                    }
                  else
                    {
                    q = q + MaintenanceRunner.FailMessage
                            (
                            2230 ,
                            false ,
                            false ,
                            - 1
                            );
                    }
                  }
                else
                  {
                  q = q +
                      MaintenanceRunner.FailMessage
                        (
                        2231 ,
                        false ,
                        false ,
                        - 1
                        );
                  }
                }
              else
                {
                // Without the scenario sheet, only item 2232's failure is recorded, and both
                // result-sheet checks are skipped.
                q = q +
                    MaintenanceRunner.FailMessage
                      (
                      2232 ,
                      false ,
                      false ,
                      - 1
                      );
                }

              // failed changes only on a mismatched scenario value, so item 2223 is also marked
              // passed, with the third argument true, when the scenario sheet or the three
              // scenarios are missing.
              if ( ! failed )
                MaintenanceRunner.MarkPassed
                  (
                  2223 ,
                  true ,
                  true
                  ) ;
              }
            else
              {
              // Reached only when the workbook could not be opened. The text returned by
              // FinalizeErrors replaces q, and SharedFlags is passed by ref and may be changed by
              // that call.
              q = MaintenanceRunner.FinalizeErrors
                    (
                    q ,
                    ref MaintenanceRunner.SharedFlags
                    ) ;
              }

            // Performance mode discards the counted points but keeps every message in q, so the
            // batch branch below then prints with a score of 0.
            if (
              ExcelHost.RunOptions.PerformanceMode )
              {
              d = 0 ;
              }

            // This block runs only for one decoded Kind2 value or when IsBatch is set. Otherwise
            // the counted score is returned at the end with no report, print or session close.
            if ( StateHolder.Kind2 == StringTable.Decode ( 175247 ) || StateHolder.IsBatch )
              {
              // An empty q means no check appended a failure, and no failure text was added when
              // the open failed. In that case the counted d is ignored and replaced by the maximum
              // score of the current result entry.
              if ( q == "" &&
                   ! ExcelHost.RunOptions.PerformanceMode )
                {
                MaintenanceRunner.CloseOfficeSessions ( ) ;

                d = DynamicBinder.Entries
                      [
                      StateHolder.ResultIndex
                      ].MaxScore ;

                // d + q joins an int with the empty string, so the report text is just the number:
                // MaxScore 10 gives "10". The score is returned only if Report returns true;
                // otherwise the task scores 0.
                if (
                  ResultReporter.Report(
                    taskNumber ,
                    d ,
                    d + q
                    ) )
                  return d ;

                return 0 ;
                }

              // With failures present, or in performance mode, q is finalized and printed with the
              // counted score. In this path ResultReporter is not called.
              q = MaintenanceRunner.FinalizeErrors
                    (
                    q ,
                    ref MaintenanceRunner.SharedFlags
                    ) ;
              
              // The ref parameters of PrintDocument need object-typed variables, so the
              // application and workbook handles are copied into locals first. Any reassignment
              // PrintDocument makes to them does not reach ExcelHost.
              System.Object application = ExcelHost.Application2 ;
              System.Object workbook = ExcelHost.ActiveWorkbook;

              MaintenanceRunner.PrintDocument
                (
                ref application ,
                ref workbook ,
                q ,
                d ,
                true ,
                true
                ) ;

              // Office sessions are closed after printing, as in the success path, before the
              // counted score is returned.
              MaintenanceRunner.CloseOfficeSessions ( ) ;

              return d ;
              }

            return d ;
        }

        /// <summary>
        /// Returns a cell's value as text. An empty cell gives a null value, which is returned as
        /// an empty string.
        /// </summary>
        private static System.String CellText ( Microsoft.Office.Interop.Excel._Worksheet sheet , System.String address )
        {
            // get_Range receives the address as its first argument, with Missing.Value for the
            // second corner, so address is a single reference. Convert.ToString formats numbers
            // with the current culture: a cell holding 1.5 reads "1,5" under a comma-decimal
            // culture and then fails an exact match against "1.5". An address Excel cannot parse
            // raises an exception that is not caught here.
            return System.Convert.ToString ( sheet.get_Range ( address , System.Reflection.Missing.Value ).get_Value ( System.Reflection.Missing.Value ) ) ;
        }
    }
}
