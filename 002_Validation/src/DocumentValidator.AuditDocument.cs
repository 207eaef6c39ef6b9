/*
 * Grades a task by inspecting the open Word document and Excel workbook through Office interop.
 * Each passed check adds one point and records its step number with MaintenanceRunner.MarkPassed,
 * and each failed check appends MaintenanceRunner.FailMessage output to a shared message string.
 * Word checks run only when MissingArgs.WordApplication is set, and Excel checks only when
 * ExcelHost.Application2 is set. At the end, when StateHolder.Kind2 matches a decoded value or
 * batch mode is on, a run with no failures is reported at the entry's maximum score. A run with
 * failures has its messages finalized and returns the partial count.
 */
using System;
using System.IO;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
namespace Validation
{
    partial class DocumentValidator
    {
        /// <summary>
        /// Returns the number of passed checks (0 to 8), except on a clean run in reporting mode.
        /// There it returns the entry's maximum score, or 0 when reporting fails. questionId is
        /// only passed on to ResultReporter.Report.
        /// </summary>
        public static int AuditDocument(int questionId)
        {
            string workFolder = "";
            workFolder = StateHolder.OutputFolder + (StringTable.Decode(258113));
            MaintenanceRunner.PrepareFolder(workFolder);
            try
            {
                // The delete is tried twice and a second failure is swallowed. CreateDirectory
                // below then makes sure the folder exists either way.
                MaintenanceRunner.DeleteFolder(workFolder, false);
            }
            catch
            {
                try
                {
                    MaintenanceRunner.DeleteFolder(workFolder, false);
                }
                catch
                {
                }
            }

            System.IO.Directory.CreateDirectory(workFolder);
            Int32 score = 0;
            string Messages="";

            bool printFound = false;

            new AuditSession();
            Messages = ""; score = 0;


            #region Word
            // One outer catch covers every Word check, so an exception in checks 1, 2 or 4 skips
            // the Word checks that remain; the catch fails each of them that recorded nothing.
            try
            {
                // The margin check fails only when the version equals one of two decoded strings
                // and the converted LeftMargin is more than 0.01 cm from that version's target of
                // 2 cm or 2.54 cm. A margin converting to 2.54 cm passes under the second version
                // string but fails under the first. A version matching neither string falls to the
                // pass branch.
                if (MissingArgs.WordApplication != null)//Word
                {
                    //Word 1 marges
                    if ((Math.Abs(MaintenanceRunner.PointsToCentimeters(((Word._Document)MissingArgs.ActiveDocument).PageSetup.LeftMargin) - 2d) > 0.01 && StateHolder.AccessVersion == StringTable.Decode(1986)) || (Math.Abs(MaintenanceRunner.PointsToCentimeters(((Word._Document)MissingArgs.ActiveDocument).PageSetup.LeftMargin) - 2.54) > 0.01 && StateHolder.AccessVersion == StringTable.Decode(36425)))
                    {
                        Messages += MaintenanceRunner.FailMessage(4977, false, false, -1);
                    }
                    else
                    {

                        score += 1;
                        MaintenanceRunner.MarkPassed(4977, true, false);
                    }

                    // Word 2
                    if (((Word._Document)MissingArgs.ActiveDocument).Paragraphs[2].Range.Text.Contains(StringTable.Decode(271741)) && ((Word._Document)MissingArgs.ActiveDocument).Paragraphs[3].Range.Text.StartsWith(StringTable.Decode(271744)) || ((Word._Document)MissingArgs.ActiveDocument).Paragraphs[2].Range.Text.Contains(StringTable.Decode(271773)) || ((Word._Document)MissingArgs.ActiveDocument).Paragraphs[2].Range.Text.Contains(StringTable.Decode(271741)) && ((Word._Document)MissingArgs.ActiveDocument).Paragraphs[3].Range.Text.StartsWith(StringTable.Decode(271782)) || ((Word._Document)MissingArgs.ActiveDocument).Paragraphs[2].Range.Text.Contains(StringTable.Decode(271791)))
                    {
                        // Because && binds tighter than ||, this passes in two ways. Either
                        // paragraph 2 contains one decoded text and paragraph 3 starts with one of
                        // two others, or paragraph 2 contains either of two further texts on its
                        // own. Paragraphs is 1-based, so a document shorter than three paragraphs
                        // can throw and end up in the outer catch.
                        score += 1;
                        MaintenanceRunner.MarkPassed(4978, true, false);
                    }
                    else
                    {
                        Messages += MaintenanceRunner.FailMessage(4978, false, false, -1);
                    }
                    //Word 3
                    try
                    {
                        // This check has its own catch, so a missing section or header fails only
                        // step 4979 and Word 4 still runs. The primary header of section 1 must
                        // start with one of two decoded texts.
                        if (((Word._Document)MissingArgs.ActiveDocument).Sections[1].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text.StartsWith(StringTable.Decode(271802)) ||
                            ((Word._Document)MissingArgs.ActiveDocument).Sections[1].Headers[Word.WdHeaderFooterIndex.wdHeaderFooterPrimary].Range.Text.StartsWith(StringTable.Decode(271847)))
                        {
                            score += 1;
                            MaintenanceRunner.MarkPassed(4979, true, false);
                        }
                        else
                            Messages += MaintenanceRunner.FailMessage(4979, false, false, -1);
                    }
                    catch
                    {
                        Messages += MaintenanceRunner.FailMessage(4979, false, false, -1);
                    }

                    //Word 4

                    printFound = false;
                    // PrintJob is reset before searching, because Find's result and
                    // Config.ColumnCount are read right after it.
                    PrintJob.ResetState();
                    // The version picks which pair of decoded arguments Find gets, and both
                    // branches also require exactly 4 columns. A version matching neither leaves
                    // printFound false, so step 4980 fails below.
                    if (StateHolder.AccessVersion == StringTable.Decode(1986))
                    {
                        if (PrintJob.Find((StringTable.Decode(271802)), (StringTable.Decode(271886)), "", "", "", "") && PrintJob.Config.ColumnCount == 4)
                        {
                            score += 1;
                            printFound = true;
                            MaintenanceRunner.MarkPassed(4980, true, false);
                        }
                    }
                    else
                    if (StateHolder.AccessVersion == StringTable.Decode(36425))
                    {
                        if (PrintJob.Find((StringTable.Decode(271847)), (StringTable.Decode(271909)), "", "", "", "") && PrintJob.Config.ColumnCount == 4)
                        {
                            score += 1;
                            printFound = true;
                            MaintenanceRunner.MarkPassed(4980, true, false);
                        }
                    }

                    // printFound merges both version branches, so step 4980 gets one fail message
                    // whichever path was taken.
                    if (!printFound)
                        Messages += MaintenanceRunner.FailMessage(4980, false, false, -1);

                }
            }
            #endregion
            catch
            {
                //Word
                foreach (int step in new[] { 4977, 4978, 4979, 4980 })
                    if (!Array.Exists(MaintenanceRunner.Records, recorded => recorded.Step == step))
                        Messages += MaintenanceRunner.FailMessage(step, false, false, -1);
            }
            try
            {
                //Excel
                if (ExcelHost.Application2 != null)
                {
                    // Each Excel check has its own catch, so an interop error fails only that step
                    // and the later checks still run.
                    try
                    {
                        // Cells[8, 4] is row 8, column 4. Its HorizontalAlignment comes back as an
                        // object, and its string form must contain the decoded text.
                        if (((object)((Excel.Range)((Excel._Worksheet)((Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[8, 4]).HorizontalAlignment).ToString().Contains(StringTable.Decode(271936)))
                        {
                            score += 1;
                            MaintenanceRunner.MarkPassed(4981, true, false);
                        }
                        else
                        {
                            Messages += MaintenanceRunner.FailMessage(4981, false, false, -1);
                        }

                    }
                    catch
                    {
                        Messages += MaintenanceRunner.FailMessage(4981, false, false, -1);
                    }


                    try
                    {
                        // The merge area holding A1 must span exactly 8 cells, for example A1:H1.
                        // Only then is its alignment string compared, and it must equal the
                        // decoded text exactly. Both failure paths write the same message for step
                        // 4982.
                        if (((Excel.Range)((Excel._Worksheet)((Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[1, 1]).MergeArea.Cells.Count == 8)
                            if (((object)((Excel.Range)((Excel._Worksheet)((Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).Cells[1, 1]).MergeArea.HorizontalAlignment).ToString() == (StringTable.Decode(271945)))
                            {
                                score += 1;
                                MaintenanceRunner.MarkPassed(4982, true, false);
                            }
                            else
                                Messages += MaintenanceRunner.FailMessage(4982, false, false, -1);
                        else
                            Messages += MaintenanceRunner.FailMessage(4982, false, false, -1);



                    }
                    catch
                    {
                        Messages += MaintenanceRunner.FailMessage(4982, false, false, -1);
                    }

                    try
                    {
                        // Passes only if gridlines are set to print on the active sheet.
                        if (((Excel._Worksheet)((Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).PageSetup.PrintGridlines)
                        {
                            score += 1;
                            MaintenanceRunner.MarkPassed(4983, true, false);
                        }
                        else
                        {
                            Messages += MaintenanceRunner.FailMessage(4983, false, false, -1);
                        }

                    }
                    catch
                    {
                        Messages += MaintenanceRunner.FailMessage(4983, false, false, -1);
                    }


                    try
                    {
                        // Six exact comparisons: the left, right or center header equal to either
                        // of two decoded strings passes.
                        if (((Excel._Worksheet)((Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).PageSetup.LeftHeader == (StringTable.Decode(271956)) || ((Excel._Worksheet)((Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).PageSetup.RightHeader == (StringTable.Decode(271956)) || ((Excel._Worksheet)((Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).PageSetup.CenterHeader == (StringTable.Decode(271956)) || ((Excel._Worksheet)((Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).PageSetup.LeftHeader == (StringTable.Decode(271983)) || ((Excel._Worksheet)((Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).PageSetup.RightHeader == (StringTable.Decode(271983)) || ((Excel._Worksheet)((Excel._Workbook)ExcelHost.ActiveWorkbook).ActiveSheet).PageSetup.CenterHeader == (StringTable.Decode(271983)))
                        {
                            score += 1;
                            MaintenanceRunner.MarkPassed(4984, true, false);
                        }
                        else
                            Messages += MaintenanceRunner.FailMessage(4984, false, false, -1);

                    }
                    catch
                    {
                        Messages += MaintenanceRunner.FailMessage(4984, false, false, -1);
                    }

                }
            }
            catch
            {
            }
            // Reporting happens only in this branch. Outside it the Office sessions stay open and
            // the counted score is returned unreported.
            if (StateHolder.Kind2 == (StringTable.Decode(175247)) || StateHolder.IsBatch)
            {
                // An empty message string means no check failed. That includes the case where
                // neither Word nor Excel was available and no check ran at all.
                if (Messages == "")
                {
                    MaintenanceRunner.CloseOfficeSessions();
                    // The counted score is replaced by the maximum score of the entry at
                    // StateHolder.ResultIndex, and that value is what gets reported.
                    score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    // The score goes back to the caller only if Report returns true; otherwise the
                    // method returns 0.
                    if (ResultReporter.Report(questionId, score, score.ToString() + Messages))
                    {
                        return score;
                    }
                    return 0;
                }

                // With failures, the messages go through FinalizeErrors with SharedFlags passed by
                // reference. The partial count is then returned without calling Report.
                Messages = MaintenanceRunner.FinalizeErrors(Messages,  ref MaintenanceRunner.SharedFlags);


                MaintenanceRunner.CloseOfficeSessions();
                return score;
            }

            return score;
        }
    }
}
