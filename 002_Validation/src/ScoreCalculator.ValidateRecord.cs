/*
 * Opens a document from the output folder, then runs three search passes over its cells, each
 * looking for a target text that depends on StateHolder.AccessVersion. When a pass finds its cell,
 * formatting checks read specific parts of that cell against expected values. Each passing check
 * adds one to the score and calls MarkPassed, and each failing check appends FailMessage text to a
 * shared error string. The cell variable is shared by all passes, so each group of checks reads
 * whatever cell the preceding loop stopped on. At the end a lock flag can zero the score, and in
 * one kind or batch mode the result is either reported directly or written back through
 * PrintDocument before office sessions are closed.
 */
using System;


 
    namespace Validation
    {
       
        partial class ScoreCalculator
        {
 
            /// <summary>
            /// Returns the number of formatting checks that passed, or a value taken from elsewhere
            /// on the reporting path (see the end of the method). recordId is used only when the
            /// result is passed to ResultReporter.Report. Worked total: for each of the three
            /// handled AccessVersion values, ten checks can add a point (4034, 4035, 4036, 4038,
            /// 4039, 4041, 4042, 4043, 4044, 4045), so the maximum is 10. For any other version
            /// only the font name check 4034 can run, because the later searches never match and
            /// the other checks are version-gated, so the maximum is 1.
            /// </summary>
            public static int ValidateRecord(int recordId)
            {

                // Loop counter reused by all three cell searches; each loop resets it to 1, so no
                // pass depends on where the previous one stopped.
                int index = 0;
 
                
                // Running total; each passing formatting check adds exactly one, and the lock flag
                // near the end can force it back to zero.
                int score = 0;
 
        
                // Accumulates FailMessage text from every failing check in order. Whether it ends
                // up empty decides between the direct-report path and the print path at the end.
                string errors = "";
 
                // Holds the cell most recently fetched by a search loop. The checks after each
                // loop rely on it still pointing at the matched cell after the loop breaks.
                ScriptHost.Cell cell = new ScriptHost.Cell();


                // The path is built by plain concatenation of the output folder and a decoded
                // name; no separator is inserted here.
                DynamicCallSites.OpenDocument(StateHolder.OutputFolder + StringTable.Decode(812350));

                // The value returned by this property read is discarded; only the call itself
                // takes place.
                GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
                // Passed by ref, so ActivateDocument can replace the shared ScriptHost.Document2
                // reference that every later call reads.
                ActivateDocument(ref ScriptHost.Document2);
 
                score = 0;
 
                
                errors = "";
 
                string text = "";
 
                bool found = false;
 
                // The cell count is read once and used as the bound for all three searches. Cells
                // added or removed later in this method would not change it.
                int count = (int)GetProperty(
                    ScriptHost.Document2, StringTable.Decode(926787));
                // First search: cells are addressed from 1 to count inclusive, and the loop stops
                // at the first match.
                for (index = 1; index <= count; index++)
                {
                    cell = ScriptHost.GetCell(
                        ScriptHost.Document2, index);
                    // Cleans the cell text and passes character 32, the ASCII space, as the text
                    // to replace with an empty string, so a cell reading "A B" is compared as
                    // "AB".
                    text = MaintenanceRunner.Replace(
                        MaintenanceRunner.CleanText(cell.Text, false),
                        MaintenanceRunner.Chr((int)(32)), "", 1, (-(1)), 1);
                    // Both sides are lowercased, so this match ignores case. Any AccessVersion can
                    // match this first target.
                    if (text.ToLower() ==
                        StringTable.Decode(1125201).ToLower())
                    {


                        found = true;
                        break;
                    }

                    else
                    {
                        // Only for this one AccessVersion value is a second, alternative target
                        // text also accepted for the same check group.
                        if ((StateHolder.AccessVersion ==
                             StringTable.Decode(17179)))
                        {
                            if (text.ToLower() ==
                                StringTable.Decode(729849).ToLower())
                            {


                                found = true;
                                break;
                            }
                        }
                    }
                }

                // On a match, cell is the matched cell because the loop broke before fetching
                // another; without a match the else branch records failures for the whole group
                // and reads no cell.
                if (found == true)
                {
                    // Records that the target text itself was found. This does not change the
                    // score; only the formatting checks below do.
                    MaintenanceRunner.MarkPassed(4037, (true), false);

                 

                    // Only the font name is lowercased before Equals, so the check passes only
                    // when the decoded expected name has no uppercase letters.
                    if (cell.Parts[0].Format.FontName.ToLower()
                        .Equals(StringTable.Decode(184384)))
                    {
                        score = score + 1;
                       MaintenanceRunner.MarkPassed(4034, (true), false);
                       
                    }

                    else
                    {
                      // On failure, the actual font name of the first part is attached as a detail
                      // before the failure text is appended.
                      MaintenanceRunner.AddDetail(true, StringTable.Decode(175424),
                          cell.Parts[0].Format.FontName);
                      errors = errors + MaintenanceRunner.FailMessage(4034, (true), false);
                     
                    }
                    // Two AccessVersion values check part 1 for size 20, and a third checks part 0
                    // for size 48. Any other version runs no size check at all, so 4035 neither
                    // passes nor adds an error in that case.
                    if (((StateHolder.AccessVersion ==
                          StringTable.Decode(1986)) || (StateHolder.AccessVersion ==
                                                        StringTable.Decode(36425))))
                    {


                        if (cell.Parts[1].Format.FontSize == 20)
                        {
                            score = score + 1;
                           MaintenanceRunner.MarkPassed(4035, (true), false);
                         
                        }
                        else
                        {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424),
                                cell.Parts[1].Format.FontSize.ToString());
                            errors = errors + MaintenanceRunner.FailMessage( 4035, (true), false);
                          
                        }
                    }
                    else
                    {
                        if ((StateHolder.AccessVersion ==
                             StringTable.Decode(17179)))
                        {
                            if ((cell.Parts[0].Format.FontSize == 48))
                            {
                                score = score + 1;
                                MaintenanceRunner.MarkPassed(4035, (true), false);
                             
                            }
                            else
                            {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424),
                                    cell.Parts[0].Format.FontSize.ToString());
                                errors = errors + MaintenanceRunner.FailMessage(4035, (true), false);
                             
                            }
                        }
                    }

                    if (((StateHolder.AccessVersion ==
                          StringTable.Decode(1986)) || (StateHolder.AccessVersion ==
                                                        StringTable.Decode(36425))))
                    {


                        // Either of two colour values is accepted on part 2. The failure details
                        // report 128 as the expected value and the actual colour as the found
                        // value.
                        if (((cell.Parts[2].Format.FontColor ==
                              128) || (cell.Parts[2].Format.FontColor == 6711039)))
                        {
                            score = score + 1;
                           MaintenanceRunner.MarkPassed(4036, (true), false);
                        
                        }
                        else
                        {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424),
                                MaintenanceRunner.ColorName(128, true));
                            MaintenanceRunner.AddDetail(false, StringTable.Decode(175447),
                                MaintenanceRunner.ColorName(cell.Parts[2].Format.FontColor, true));
                            // This failure message is followed by a newline, unlike the font and
                            // size failures above, which are appended without one.
                            string message = MaintenanceRunner.FailMessage( 4036, (true), false);
                            errors = errors + message + System.Environment.NewLine;
                        }
                    }
                    else
                    {
                        if ((StateHolder.AccessVersion ==
                             StringTable.Decode(17179)))
                        {
                            // For this version the colour check ignores the matched cell and
                            // fetches cell 2 by fixed index. This reassigns cell, but the next
                            // search reassigns it again before it is read.
                            cell = ScriptHost.GetCell(
                                ScriptHost.Document2, 2);
                            // Either of two colour values on part 2 of cell 2 passes; the failure
                            // detail reports 16711680 as the expected value.
                            if (((cell.Parts[2].Format.FontColor ==
                                  16711680) || (cell.Parts[2].Format.FontColor == 8388608)))
                            {
                                score = score + 1;
                                MaintenanceRunner.MarkPassed(4036, (true), false);
                          
                            }
                            else
                            {
                                MaintenanceRunner.AddDetail(true, StringTable.Decode(175424),
                                    MaintenanceRunner.ColorName(16711680, true));
                                MaintenanceRunner.AddDetail(false, StringTable.Decode(175447),
                                    MaintenanceRunner.ColorName(cell.Parts[3].Format.FontColor, true));
                                string colorMessage = MaintenanceRunner.FailMessage( 4036, (true),
                                    false);
                                errors = errors + colorMessage + System.Environment.NewLine;
                          
                            }
                        }
                    }

                   
                }
                else
                {
                    // Without a match, all four checks of this group are reported as failed in the
                    // order 4037, 4036, 4035, 4034, with false as the second argument instead of
                    // the true used on the matched path. Size and colour failures are added here
                    // even for versions whose matched path would skip those checks.
                    errors = errors + MaintenanceRunner.FailMessage( 4037, (false),
                        false);
                    errors = errors + MaintenanceRunner.FailMessage( 4036, (false),
                        false);
                    errors = errors + MaintenanceRunner.FailMessage( 4035, (false),
                        false);
                    errors = errors + MaintenanceRunner.FailMessage( 4034, (false),
                        false);
                }
                // found must be reset before the second search, or the first search's result would
                // carry over and the checks would run on the wrong cell.
                found = false;
                for (index = 1; index <= count; index++)
                {
                    cell = ScriptHost.GetCell(
                        ScriptHost.Document2, index);
                    text = MaintenanceRunner.Replace(
                        MaintenanceRunner.CleanText(cell.Text, false),
                        MaintenanceRunner.Chr((int)(32)), "", 1, (-(1)), 1);
                    // Each handled AccessVersion has its own target: one version accepts one exact
                    // text, another accepts either of two texts, and the third accepts any cleaned
                    // text that starts with a given prefix. The prefix test uses StartsWith
                    // without lowercasing, so unlike the exact comparisons it is case-sensitive.
                    if (((text.ToLower() ==
                          StringTable.Decode(1125270).ToLower()) && (StateHolder.AccessVersion ==
                                                                      StringTable.Decode(1986)))
                        || (((text.ToLower() == StringTable.Decode(1125526).ToLower())
                             || (text.ToLower() == StringTable.Decode(1125782).ToLower()))
                            && (StateHolder.AccessVersion ==
                                StringTable.Decode(36425)))
                        || ((text.StartsWith(StringTable.Decode(1126042))) && ((StateHolder.AccessVersion ==
                                                                                StringTable.Decode(17179)))))
                    {
                        found = true;
                        break;
                    }
                }

                // As before, cell still points at the matched cell when found is true.
                if (found == true)
                {
                    // Marks the second target as found without changing the score.
                    MaintenanceRunner.MarkPassed(4040, (true), false);
 

                    // For two versions, bold is checked only on the first part of the matched
                    // cell.
                    if (((StateHolder.AccessVersion ==
                          StringTable.Decode(36425)) || (StateHolder.AccessVersion ==
                                                         StringTable.Decode(1986))))
                    {


                        if (cell.Parts[0].Format.Bold)
                        {
                            score = score + 1;
                            MaintenanceRunner.MarkPassed(4038, (true), false);
                        
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage( 4038, (false),
                                false);
                        }
                    }
                    else
                    {
                        if ((StateHolder.AccessVersion ==
                             StringTable.Decode(17179)))
                        {
                            // For the third version the bold run can sit anywhere in the cell. The
                            // loop scans parts 1 to PartCount and needs a part that is both bold
                            // and whose trimmed text equals a decoded value.
                            bool boldFound = false;
                            for (int i = 1; i <= cell.PartCount; i++)
                            {
                                // Any exception while reading a part is swallowed and the scan
                                // moves on to the next index, so an unreadable part counts as "not
                                // this one" instead of aborting validation.
                                try
                                {
                                    if (cell.Parts[i].Format
                                        .Bold)
                                    {
                                        if (cell.Parts[i].Text
                                            .Trim() ==
                                            StringTable.Decode(
                                                1126212))
                                        {
                                            boldFound = true;
                                            break;
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // A single qualifying part is enough; the break above stops the scan
                            // at the first one.
                            if (boldFound == true)
                            {
                                score = score + 1;
                                MaintenanceRunner.MarkPassed(4038, (true),
                                    false);
                              
                            }
                            else
                            {
                                errors = errors + MaintenanceRunner.FailMessage(4038, (false),
                                    false);
                            }
                        }
                    }

                   
                    // The background colour check uses fixed part positions per version. For this
                    // version, part 9 with one value or part 11 with another value passes, so the
                    // two alternatives test different parts.
                    if ((StateHolder.AccessVersion ==
                         StringTable.Decode(1986)))
                    {
                        if (((cell.Parts[9].Format.BackColor ==
                              16776960) || (cell.Parts[11].Format.BackColor ==
                                            16777113)))
                        {
                            score = score + 1;
                            MaintenanceRunner.MarkPassed(4039, (true),
                                false);
                       
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(4039, (false),
                                false);
                        }
                    }
                    else
                    {
                        if ((StateHolder.AccessVersion ==
                             StringTable.Decode(36425)))
                        {
                            // For this version the same part 11 may carry either of the two
                            // accepted values.
                            if (((cell.Parts[11].Format.BackColor ==
                                  16776960) || (cell.Parts[11].Format.BackColor ==
                                                16777113)))
                            {
                                score = score + 1;
                                MaintenanceRunner.MarkPassed(4039, (true),
                                    false);
                            
                            }
                            else
                            {
                                errors = errors + MaintenanceRunner.FailMessage(4039, (false),
                                    false);
                            }
                        }
                        else
                        {
                            if ((StateHolder.AccessVersion ==
                                 StringTable.Decode(17179)))
                            {
                                // For the third version the highlighted part is found by its
                                // trimmed text, not by position, and then its background must be
                                // one of the two accepted values.
                                bool highlightFound = false;
                                for (int i = 1; i <= cell.PartCount; i++)
                                {
                                    try
                                    {
                                        // The text is tested before the colour. A part with
                                        // matching text but another colour does not stop the scan,
                                        // so a later part with the same text can still pass.
                                        if (cell.Parts[i].Text
                                            .Trim() ==
                                            StringTable.Decode(
                                                1126223))
                                        {
                                            if (((cell.Parts[i].Format.BackColor ==
                                                  16776960) || (cell.Parts[i].Format.BackColor ==
                                                                16777113)))
                                            {
                                                highlightFound = true;
                                                break;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                                // One matching part is enough; the scan breaks as soon as it is
                                // found.
                                if (highlightFound == true)
                                {
                                    score = score + 1;
                                    MaintenanceRunner.MarkPassed(4039, (true),
                                        false);
                                
                                }
                                else
                                {
                                    errors = errors + MaintenanceRunner.FailMessage(4039, (false),
                                        false);
                                }
                            }
                        }
                    }

                    // For this version the italic check 4041 belongs to the second group (part
                    // 12). The other two versions check 4041 in the third group instead, so every
                    // handled version scores 4041 at most once.
                    if ((StateHolder.AccessVersion ==
                         StringTable.Decode(36425)))
                    {
                        if ((cell.Parts[12].Format 
                             .Italic))
                        {
                            score = score + 1;
                           MaintenanceRunner.MarkPassed(4041, (true), false);
                         
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage( 4041, (false), false);
                        }

                    }
                    }
                else
                {
                    // Without a second match, the found, highlight and bold checks are failed.
                    // 4041 is added only for the version whose italic check lives in this group,
                    // mirroring the condition above.
                    errors = errors + MaintenanceRunner.FailMessage( 4040, (false),
                        false);
                    errors = errors + MaintenanceRunner.FailMessage( 4039, (false),
                        false);
                    errors = errors + MaintenanceRunner.FailMessage( 4038, (false),
                        false);
                    if ((StateHolder.AccessVersion ==
                         StringTable.Decode(36425)))
                    {
                        errors = errors + MaintenanceRunner.FailMessage(4041, (false),
                            false);
                    }
                }

                // Third search. Its bound is count + 1, one more than the two earlier loops.
                found = false;
                for (index = 1; index <= (count + 1); index++)
                {
                    cell = ScriptHost.GetCell(
                        ScriptHost.Document2, index);
                    // Unlike the earlier loops, the cell text is first passed through ToString
                    // before cleaning; spaces are then dropped the same way.
                    text = MaintenanceRunner.Replace(
                        MaintenanceRunner.CleanText(cell.Text.ToString(), false),
                        MaintenanceRunner.Chr((int)(32)), "", 1, (-(1)), 1);
                    // As in the second search, each handled version has its own targets. One
                    // version accepts either of two exact texts, another accepts one, and the
                    // third uses a case-sensitive prefix test.
                    if ((((text.ToLower() ==
                           StringTable.Decode(1126236).ToLower()) 
                          || (text.ToLower() == StringTable.Decode(1126530)
                              .ToLower())) && (StateHolder.AccessVersion ==
                                               StringTable.Decode(1986)))
                        || (((text.ToLower() == StringTable.Decode(1126824).ToLower())
                             && (StateHolder.AccessVersion ==
                                 StringTable.Decode(36425)))
                            || ((text.StartsWith(StringTable.Decode(1127088))) && ((StateHolder.AccessVersion ==
                                                                                    StringTable.Decode(17179))))))
                    {
                        found = true;
                        break;
                    }
                }

                if (found == true)
                {
                    // Marks the third target as found; no score change.
                    MaintenanceRunner.MarkPassed(4047, (true), false);
                  

                    // For this version the italic check 4041 reads the first part of the matched
                    // cell.
                    if ((StateHolder.AccessVersion ==
                         StringTable.Decode(1986)))
                    {
                        if ((cell.Parts[0].Format
                             .Italic))
                        {
                            score = score + 1;
                           MaintenanceRunner.MarkPassed(4041, (true), false);
                            
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage( 4041, (false), false);
                        }

                      }
                    else
                    {
                        if ((StateHolder.AccessVersion ==
                             StringTable.Decode(17179)))
                        {
                            // For the third version the italic run is found by scanning parts 1 to
                            // PartCount for one that is italic and whose trimmed text equals a
                            // decoded value; read errors on a part are ignored.
                            bool italicFound = false;
                            for (int i = 1; i <= cell.PartCount; i++)
                            {
                                try
                                {
                                    if (cell.Parts[i].Format
                                        .Italic)
                                    {
                                        if (cell.Parts[i].Text
                                            .Trim() ==
                                            StringTable.Decode(
                                                1127246))
                                        {
                                            italicFound = true;
                                            break;
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // If no part qualifies, 4041 fails. The version not handled in this
                            // group already scored or failed 4041 in the second group.
                            if (italicFound == true)
                            {
                                score = score + 1;
                                MaintenanceRunner.MarkPassed(4041, (true),
                                    false);
                           
                            }
                            else
                            {
                                errors = errors + MaintenanceRunner.FailMessage(4041, (false),
                                    false);
                            }
                        }
                    }

                    // Alignment must equal 4 on a fixed part per version: part 7, part 3, or part
                    // 48 depending on AccessVersion.
                    if ((StateHolder.AccessVersion ==
                         StringTable.Decode(1986)))
                    {
                        if ((cell.Parts[7].Format
                             .Alignment == 4))
                        {
                            score = score + 1;
                           MaintenanceRunner.MarkPassed(4042, (true), false);
                         
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage( 4042, (false),
                                false);
                        }
                    }
                    else
                    {
                        if ((StateHolder.AccessVersion ==
                             StringTable.Decode(36425)))
                        {
                            if ((cell.Parts[3].Format 
                                 .Alignment == 4))
                            {
                                score = score + 1;
                                MaintenanceRunner.MarkPassed(4042, (true),
                                    false);
                            
                            }
                            else
                            {
                                errors = errors + MaintenanceRunner.FailMessage(4042, (false),
                                    false);
                            }

                       }
                        else
                        {
                            if ((StateHolder.AccessVersion ==
                                 StringTable.Decode(17179)))
                            {
                                if ((cell.Parts[48].Format .Alignment == 4))
                                {
                                    score = score + 1;
                                    MaintenanceRunner.MarkPassed(4042, (true),
                                        false);
                               
                                }
                                else
                                {
                                    errors = errors + MaintenanceRunner.FailMessage(4042, (false),
                                        false);
                                }
                            }
                        }
                    }

                    // Check 4043 requires a negative Offset and check 4044 a positive Offset, on
                    // neighbouring fixed parts: 20 and 21, 15 and 16, or 62 and 63 depending on
                    // version.
                    if ((StateHolder.AccessVersion ==
                         StringTable.Decode(1986)))
                    {
                        if ((cell.Parts[20].Format
                             .Offset < 0))
                        {
                            score = score + 1;
                            MaintenanceRunner.MarkPassed(4043, (true),
                                false);
                        
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(4043, (false),
                                false);
                        }
                    }
                    else
                    {
                        if ((StateHolder.AccessVersion ==
                             StringTable.Decode(36425)))
                        {
                            if ((cell.Parts[15].Format
                                 .Offset < 0))
                            {
                                score = score + 1;
                                MaintenanceRunner.MarkPassed(4043, (true),
                                    false);
                             
                            }
                            else
                            {
                                errors = errors + MaintenanceRunner.FailMessage(4043, (false),
                                    false);
                            }
                        }
                    else
                    {
                        if ((StateHolder.AccessVersion ==
                             StringTable.Decode(17179)))
                        {
                            if ((cell.Parts[62].Format 
                                 .Offset < 0))
                                {
                                    score = score + 1;
                                    MaintenanceRunner.MarkPassed(4043, (true),
                                        false);
                               
                                }
                                else
                                {
                                    errors = errors + MaintenanceRunner.FailMessage(4043, (false),
                                        false);
                                }
                            }
                        }
                    }

                    // Positive-offset check; it reads the part right after the one read by the
                    // negative-offset check for the same version.
                    if ((StateHolder.AccessVersion ==
                         StringTable.Decode(1986)))
                    {
                        if ((cell.Parts[21].Format
                             .Offset > 0))
                        {
                            score = score + 1;
                            MaintenanceRunner.MarkPassed(4044, (true),
                                false);
                          
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(4044, (false),
                                false);
                        }
                    }
                    else
                    {
                        if ((StateHolder.AccessVersion ==
                             StringTable.Decode(36425)))
                        {
                            if ((cell.Parts[16].Format
                                 .Offset > 0))
                            {
                                score = score + 1;
                                MaintenanceRunner.MarkPassed(4044, (true),
                                    false);
                            
                            }
                            else
                            {
                                errors = errors + MaintenanceRunner.FailMessage(4044, (false),
                                    false);
                            }
                        }
                    else
                    {
                        if ((StateHolder.AccessVersion ==
                             StringTable.Decode(17179)))
                        {
                            if ((cell.Parts[63].Format.Offset > 0))
                                {
                                    score = score + 1;
                                    MaintenanceRunner.MarkPassed(4044, (true),
                                        false);
                             
                                }
                                else
                                {
                                    errors = errors + MaintenanceRunner.FailMessage(4044, (false),
                                        false);
                                }
                            }
                        }
                    }

                    // Underline must equal exactly 1; other non-zero values fail. The part read is
                    // 23, 0 or 52 depending on version.
                    if ((StateHolder.AccessVersion ==
                         StringTable.Decode(1986)))
                    {
                        if ((cell.Parts[23].Format
                             .Underline == 1))
                        {
                            score = score + 1;
                            MaintenanceRunner.MarkPassed(4045, (true),
                                false);
                        
                        }
                        else
                        {
                            errors = errors + MaintenanceRunner.FailMessage(4045, (false),
                                false);
                        }
                    }
                    else
                    {
                        if ((StateHolder.AccessVersion ==
                             StringTable.Decode(36425)))
                        {
                            if ((cell.Parts[0].Format 
                                 .Underline == 1))
                            {
                                score = score + 1;
                                MaintenanceRunner.MarkPassed(4045, (true),
                                    false);
                          
                            }
                            else
                            {
                                errors = errors + MaintenanceRunner.FailMessage(4045, (false),
                                    false);
                            }
                        }
                    else
                    {
                        if ((StateHolder.AccessVersion ==
                             StringTable.Decode(17179)))
                        {
                            if ((cell.Parts[52].Format .Underline == 1))
                                {
                                    score = score + 1;
                                    MaintenanceRunner.MarkPassed(4045, (true),
                                        false);
                           
                                }
                                else
                                {
                                    errors = errors + MaintenanceRunner.FailMessage(4045, (false),
                                        false);
                                }
                            }
                        }
                    }

                    
                }
                else
                {
                    // Without a third match, checks 4047 and 4045 down to 4042 are failed. 4041 is
                    // added for every version except the one whose italic check belongs to the
                    // second group, so no version gets 4041 from both failure branches.
                    errors = errors + MaintenanceRunner.FailMessage( 4047, (false),
                        false);
                    errors = errors + MaintenanceRunner.FailMessage( 4045, (false),
                        false);
                    errors = errors + MaintenanceRunner.FailMessage( 4044, (false),
                        false);
                    errors = errors + MaintenanceRunner.FailMessage( 4043, (false),
                        false);
                    errors = errors + MaintenanceRunner.FailMessage( 4042, (false),
                        false);
                    if ((StateHolder.AccessVersion !=
                         StringTable.Decode(36425)))
                    {
                        errors = errors + MaintenanceRunner.FailMessage(4041, (false),
                            false);
                    }
                }

                // When the override lock is set, the score is forced to zero after all checks have
                // run, while the error text collected so far is kept.
                if (MissingArgs.Overrides.Locked)
                {
                    score = 0;
                }


                // The reporting and printing path runs only for one decoded Kind2 value or in
                // batch mode. Otherwise the computed score is returned with no reporting and no
                // session cleanup here.
                if (((StateHolder.Kind2 ==
                      StringTable.Decode(175247)) || (StateHolder.IsBatch)))
                {


                    // The direct-report path needs both no failure text and no lock; a locked run
                    // always takes the print path below, even when every check passed.
                    if (((errors == "")) && (MissingArgs.Overrides.Locked == false))
                    {
                        MaintenanceRunner.CloseOfficeSessions();
                        // On this path the returned score is not the computed count but the Score
                        // stored in DynamicBinder.Entries at StateHolder.ResultIndex. For example,
                        // a computed 10 is replaced by whatever that entry holds.
                        score = DynamicBinder.Entries[
                                StateHolder.ResultIndex].
                            Score;
                        // errors is empty here, so the text passed is just the score digits. A
                        // successful report returns the score, and a failed report returns 0.
                        if (ResultReporter.Report(recordId, score, score.ToString() + errors))
                        {

                            return score;
                        }
                        else
                        {
                            return 0;
                        }
                    }

                    // Finalizes the error text with the shared flags passed by ref, so
                    // FinalizeErrors can update that shared state as well as return the text to
                    // print.
                    errors = MaintenanceRunner.FinalizeErrors(errors,
                        ref MaintenanceRunner.SharedFlags);


                    // The same document object is placed in two locals because PrintDocument takes
                    // both as ref arguments and a static field is not passed through object-typed
                    // ref parameters here.
                    object destination = ScriptHost.Document2, source = ScriptHost.Document2;

                    MaintenanceRunner.PrintDocument(
                        ref destination, ref source, errors, score, true, true);


                    // Sessions are closed only after printing, because PrintDocument still works
                    // on the open document.
                    MaintenanceRunner.CloseOfficeSessions();

                    return score;
                }
                else
                {
                    // Outside the reporting mode the document is left open and no result is
                    // reported; the caller gets the computed or lock-zeroed score.
                    return score;
                }
            }
        }
    }
