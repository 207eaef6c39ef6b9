/*
 * Grades one exercise workbook. It resets a working folder under the user's application data and
 * closes whatever workbook is active. It then reopens a workbook chosen by mode through
 * OpenWorkbook and, if that succeeds, runs eight checks on the first sheet. The first check
 * requires column B to never rise over rows 3 to 12; the rest inspect the conditional formatting
 * on one range: its rule count, two between rules and one less-than rule, each with an expected
 * fill colour. Each check calls MaintenanceRunner.MarkPassed or FailMessage with its own code, and
 * the outcome is reported or printed only in the Kind2 or batch case.
 */
using System;
using System.IO;

using Microsoft.Office.Interop.Excel;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        public static int ValidateWorkbook7(int taskIndex)
        {
            // score counts passed checks, so its maximum is eight.
            int score = 0;
            // The working folder is the roaming application data folder plus a decoded suffix;
            // PrepareFolder runs on it before it is deleted and recreated.
            string text = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            text += StringTable.Decode(339851);
            MaintenanceRunner.PrepareFolder(text);
            // Deleting recursively and then recreating leaves the folder empty; a failure in
            // either step is swallowed, so the method goes on even if the folder keeps old content
            // or does not exist.
            try
            {
                Directory.Delete(text, true);
            }
            catch
            {
            }
            try
            {
                DirectoryInfo directoryInfo = Directory.CreateDirectory(text);
            }
            catch
            {
            }
            // k is the row cursor and num the count of non-rising rows for the first check; both
            // stay 0 if the workbook does not open.
            int k = 0;
            int num = 0;
            string failures = "";
            _Worksheet worksheet = null;
            string variantFile = "";
            // variantFile selects the variant file for the current mode. For any other mode it stays
            // empty.
            if (StateHolder.AccessVersion == StringTable.Decode(1986))
            {
                variantFile = StringTable.Decode(36412);
            }
            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
            {
                variantFile = StringTable.Decode(36430);
            }
            // The active workbook is saved only when string.Compare, which is culture-sensitive,
            // ranks its path at or after BasePath2 plus a decoded suffix; any error, such as there
            // being no active workbook, is ignored.
            try
            {
                if (string.Compare(ExcelHost.ActiveWorkbook.Path, StateHolder.BasePath2 + StringTable.Decode(269696)) >= 0)
                {
                    ExcelHost.ActiveWorkbook.Save();
                }
            }
            catch
            {
            }
            // Closing with false discards unsaved changes, and a failed close is ignored.
            try
            {
                ExcelHost.ActiveWorkbook.Close(false, Type.Missing, Type.Missing);
            }
            catch
            {
            }
            // The reference is cleared so OpenWorkbook, which takes it by ref, fills in the new
            // workbook. The path opened is BasePath2, a decoded part, variantFile, another decoded
            // part and, when any of the four ExtendedCheck flags is set, a decoded suffix.
            ExcelHost.ActiveWorkbook = null;
            // If the workbook cannot be opened, no check runs and score stays 0.
            if (OpenWorkbook(
                    ref ExcelHost.ActiveWorkbook,
                    StateHolder.BasePath2 +
                    StringTable.Decode(80699) + variantFile +
                    StringTable.Decode(80739) +
                    MaintenanceRunner.Choose(
                    ExtendedCheckOne ||
                    ExtendedCheckTwo ||
                    (ExtendedCheckThree || ExtendedCheckFour),
                    StringTable.Decode(2656), "")
                    ))
            {
                bool prepared = PrepareWorkbook(ref ExcelHost.ActiveWorkbook);
                // score, failures and both ProcessTextReader fields are reset before the checks
                // run, so static values from an earlier run do not carry over.
                score = 0;
                ProcessTextReader.Content = StringTable.Decode(16172);
                failures = "";
                ProcessTextReader.lastDetail = StringTable.Decode(16172);
                // All checks read the first sheet; Sheets is 1-based in Excel.
                worksheet =
                    (Worksheet)
                    ExcelHost.
                        ActiveWorkbook.Sheets[1];
                num = 0;
                // In each mode the sheet must first carry four expected labels in A2, B2, A3 and
                // A6. If any is empty or differs, the row loop is skipped and num stays 0, which
                // fails check 547.
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    if (((Range)worksheet.Cells[2, 1]).Value != null &&
                        ((Range)worksheet.Cells[2, 1]).Value.ToString() == StringTable.Decode(405688) &&
                        ((Range)worksheet.Cells[2, 2]).Value != null &&
                        ((Range)worksheet.Cells[2, 2]).Value.ToString() ==
                        StringTable.Decode(405715) && ((Range)worksheet.Cells[3, 1]).Value != null &&
                        ((Range)worksheet.Cells[3, 1]).Value.ToString() ==
                        StringTable.Decode(405736) && ((Range)worksheet.Cells[6, 1]).Value != null &&
                        ((Range)worksheet.Cells[6, 1]).Value.ToString() == StringTable.Decode(405773))
                    {
                        // k runs from 4 to 12 and compares B[k] with B[k-1], so nine comparisons
                        // cover rows 3 to 12. For example, 50, 40, 40, 30 counts every pair,
                        // because equal neighbours pass the <= test.
                        k = 4;
                        while (true)
                        {
                            // A blank or non-numeric cell throws from Value.ToString or
                            // double.Parse; the catch skips that pair without counting it, so one
                            // such cell in rows 3 to 12 leaves num short of 9.
                            try
                            {
                                if (double.Parse(((Range)worksheet.Cells[k, 2]).Value.ToString()) <=
                                    double.Parse(((Range)worksheet.Cells[k - 1, 2]).Value.ToString()))
                                {
                                    num++;
                                }
                            }
                            catch
                            {
                            }
                            // The exit test comes after the comparison, so row 12 is still
                            // compared before the loop ends.
                            if (k == 12)
                            {
                                break;
                            }
                            k++;
                        }
                    }
                }
                else if (StateHolder.AccessVersion ==
                         StringTable.Decode(36425))
                {
                    // This is the same label check and row loop as the other mode, but with this
                    // mode's expected labels.
                    if (((Range)worksheet.Cells[2, 1]).Value != null &&
                        ((Range)worksheet.Cells[2, 1]).Value.ToString() == StringTable.Decode(316970) &&
                        ((Range)worksheet.Cells[2, 2]).Value != null &&
                        ((Range)worksheet.Cells[2, 2]).Value.ToString() ==
                        StringTable.Decode(405816) && ((Range)worksheet.Cells[3, 1]).Value != null &&
                        ((Range)worksheet.Cells[3, 1]).Value.ToString() ==
                        StringTable.Decode(405827) && ((Range)worksheet.Cells[6, 1]).Value != null &&
                        ((Range)worksheet.Cells[6, 1]).Value.ToString() == StringTable.Decode(405866))
                    {
                        k = 4;
                        while (true)
                        {
                            try
                            {
                                if (double.Parse(((Range)worksheet.Cells[k, 2]).Value.ToString()) <=
                                    double.Parse(((Range)worksheet.Cells[k - 1, 2]).Value.ToString()))
                                {
                                    num++;
                                }
                            }
                            catch
                            {
                            }
                            if (k == 12)
                            {
                                break;
                            }
                            k++;
                        }
                    }
                }
                // num reaches 9 only when all nine comparisons succeeded, meaning column B never
                // rises from row 3 to row 12.
                if (num == 9)
                {
                    MaintenanceRunner.MarkPassed(547, true, false);
                    score++;
                }
                else
                {
                    failures += MaintenanceRunner.FailMessage(547, false, false, -1);
                }

                // The range must hold exactly three conditional formatting rules; two or four
                // fails check 548. ruleCount also bounds the rule loop below.
                int ruleCount = worksheet.Range[StringTable.Decode(405907), Type.Missing]
                              .FormatConditions.Count;
                if (ruleCount == 3)
                {
                    MaintenanceRunner.MarkPassed(548, true, false);
                    score++;
                }
                else
                {
                    failures += MaintenanceRunner.FailMessage(548, false, false, -1);
                }

                // Each rule flag records that a matching rule exists. Its colour flag is set only
                // inside the same branch, so a colour pass always comes with the matching rule
                // pass.
                bool firstRangeRule = false;
                bool secondRangeRule = false;
                bool lessRule = false;
                bool firstRangeColour = false;
                bool secondRangeColour = false;
                bool lessColour = false;
                // FormatConditions is 1-based. An exception anywhere, for example a rule that is
                // not a FormatCondition or a colour that int.Parse rejects, ends the whole loop,
                // keeping the flags already set and leaving later rules unexamined.
                try
                {
                    for (int ruleIndex = 1; ruleIndex <= ruleCount; ruleIndex++)
                    {
                        FormatCondition formatCondition =
                            (FormatCondition)
                            worksheet.Range[StringTable.Decode(405907),
                                Type.Missing].FormatConditions[ruleIndex];
                        // Operator 1 is xlBetween in XlFormatConditionOperator. Either bound may
                        // sit in Formula1 or Formula2, and each bound has two accepted spellings,
                        // so a rule with its bounds swapped still matches.
                        if (formatCondition.Operator == 1)
                        {
                            if ((formatCondition.Formula1 == StringTable.Decode(405920) ||
                                 formatCondition.Formula1 == StringTable.Decode(274325)) &&
                                (formatCondition.Formula2 == StringTable.Decode(405927) ||
                                 formatCondition.Formula2 ==
                                 StringTable.Decode(356994)) ||
                                (formatCondition.Formula2 == StringTable.Decode(405920) ||
                                 formatCondition.Formula2 == StringTable.Decode(274325)) &&
                                (formatCondition.Formula1 == StringTable.Decode(405927) ||
                                 formatCondition.Formula1 == StringTable.Decode(356994)))
                            {
                                // Interior.Color is compared as Excel's integer colour value; the
                                // rule flag is set even when the colour differs.
                                if (int.Parse(formatCondition.Interior.Color.ToString()) == 65535)
                                {
                                    firstRangeColour = true;
                                }

                                firstRangeRule = true;
                            }

                            if ((formatCondition.Formula1 == StringTable.Decode(405934) ||
                                 formatCondition.Formula1 == StringTable.Decode(282810)) &&
                                (formatCondition.Formula2 == StringTable.Decode(405941) ||
                                 formatCondition.Formula2 ==
                                 StringTable.Decode(366867)) ||
                                (formatCondition.Formula2 == StringTable.Decode(405934) ||
                                 formatCondition.Formula2 == StringTable.Decode(282810)) &&
                                (formatCondition.Formula1 == StringTable.Decode(405941) ||
                                 formatCondition.Formula1 == StringTable.Decode(366867)))
                            {
                                // Two different colour values are accepted for this rule.
                                if (int.Parse(formatCondition.Interior.Color.ToString()) == 49407 ||
                                    int.Parse(formatCondition.Interior.Color.ToString()) == 39423)
                                {
                                    secondRangeColour = true;
                                }

                                secondRangeRule = true;
                            }
                        }

                        // Operator 6 is xlLess. Only Formula1 is checked, against the same two
                        // spellings used as one bound of the second between rule.
                        if (formatCondition.Operator == 6)
                        {
                            if (!(formatCondition.Formula1 ==
                                  StringTable.Decode(405934) ||
                                  formatCondition.Formula1 == StringTable.Decode(282810)))
                            {
                                // A less-than rule with another threshold is ignored rather than
                                // failing, so a later rule can still set lessRule.
                                continue;
                            }

                            if (int.Parse(formatCondition.Interior.Color.ToString()) == 255)
                            {
                                lessColour = true;
                            }

                            lessRule = true;
                        }
                    }
                }
                catch
                {
                }

                // The six flags map to codes 550, 549, 551, 552, 557 and 562, and each adds one
                // point when set.
                if (firstRangeRule)
                {
                    MaintenanceRunner.MarkPassed(550, true, false);
                    score++;
                }
                else
                {
                    MaintenanceRunner.FailMessage(550, false, false, -1);
                }

                if (firstRangeColour)
                {
                    MaintenanceRunner.MarkPassed(549, true, false);
                    score++;
                }
                else
                {
                    MaintenanceRunner.FailMessage(549, false, false, -1);
                }

                if (secondRangeRule)
                {
                    MaintenanceRunner.MarkPassed(551, true, false);
                    score++;
                }
                else
                {
                    string text4 = MaintenanceRunner.FailMessage(551, false,
                                                                   false, -1);
                }

                if (secondRangeColour)
                {
                    MaintenanceRunner.MarkPassed(552, true, false);
                    score++;
                }
                else
                {
                    string text5 = MaintenanceRunner.FailMessage(552, false,
                                                                   false, -1);
                }

                if (lessRule)
                {
                    MaintenanceRunner.MarkPassed(557, true, false);
                    score++;
                }
                else
                {
                    string text6 = MaintenanceRunner.FailMessage(557, false,
                                                                   false, -1);
                }

                if (lessColour)
                {
                    MaintenanceRunner.MarkPassed(562, true, false);
                    score++;
                }
                else
                {
                    MaintenanceRunner.FailMessage(562, false, false, -1);
                }
            }
            else
            {
                // When the workbook cannot be opened, failures is replaced by the result of
                // FinalizeErrors, which also receives MaintenanceRunner.SharedFlags by ref.
                failures = MaintenanceRunner.FinalizeErrors(failures,
                                                       ref MaintenanceRunner
                                                           .SharedFlags);
            }

            // Reporting or printing happens only when Kind2 matches a decoded value or the run is
            // a batch; otherwise the score is returned and no Office sessions are closed here.
            if (StateHolder.Kind2 ==
                StringTable.Decode(175247) || StateHolder.IsBatch)
            {
                // failures holds text only from the 547 and 548 failure messages or from
                // FinalizeErrors. An empty string here takes the report path unless
                // PerformanceMode is on.
                if (failures == "" && !ExcelHost.RunOptions.PerformanceMode)
                {
                    MaintenanceRunner.CloseOfficeSessions();
                    if (ResultReporter.Report(taskIndex, score, score.ToString() + failures))
                    {
                        // When Report returns true, the score returned is the one stored at
                        // DynamicBinder.Entries[StateHolder.ResultIndex], which may differ from
                        // the local count.
                        score = DynamicBinder.Entries[
                                StateHolder.ResultIndex].Score;
                    }
                    return score;
                }

                // On this path failures is finalized first, then printed together with the
                // application, workbook and score before the Office sessions are closed.
                failures = MaintenanceRunner.FinalizeErrors(failures,
                                                       ref MaintenanceRunner
                                                           .SharedFlags);
                object obj = ExcelHost.Application2;
                object obj2 = ExcelHost.ActiveWorkbook;
                MaintenanceRunner.PrintDocument(ref obj, ref obj2, failures, score, true,
                                                true);
                MaintenanceRunner.CloseOfficeSessions();
                return score;
            }
            return score;
        }
    }
}
