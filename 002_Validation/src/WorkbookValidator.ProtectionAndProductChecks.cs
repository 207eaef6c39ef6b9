/*
 * Grades an open Excel workbook through Office interop, one check per method, each scoring a
 * single task. Every method requires at least one open workbook and a non-null ActiveWorkbook,
 * counts matches in a local passmarkvalue, and passes the question number, that count and a reason
 * string to ResultReporter.Report. A method returns 1 when Report returns true and 0 otherwise.
 * Some checks read the active sheet and others read sheet 1 of the workbook or the application, so
 * which workbook and sheet are active before a call changes what is inspected.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace Validation
{
    internal partial class WorkbookValidator
    {
        /// <summary>
        /// Gives one mark when the R1C1 formula text of cell D7, lowercased, matches one of the
        /// literal formulas accepted for the current StateHolder.AccessVersion, with separate lists
        /// for "AC2007" and every other value.
        /// </summary>
        public static int CountFormulaMatches(int mainquestionno)
        {

            #region Main
            // Stays 0 or becomes 1, because the branches form a single if/else-if chain and at
            // most one of them runs.
            int passmarkvalue = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // For "AC2007", D7 is read from the sheet named "Trip". For any other version
                    // it is read from the first sheet by index.
                    if (StateHolder.AccessVersion == "AC2007")
                    {
                        Range cellD7 = (Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets["Trip"]).get_Range("D7",
                            Type.Missing);
                        // The formula text is lowercased before it is compared, so a student's
                        // capitalisation has no effect on the matches in this chain.
                        if (((String)cellD7.FormulaR1C1).ToString().ToLower() == "=\"AB\"".ToLower() || ((String)cellD7.FormulaR1C1).ToString().ToLower() == "=\"AB\"".ToLower())
                        {

                            passmarkvalue++;

                          
                        }
                        else if (((String)cellD7.FormulaR1C1).ToString().ToLower() == "=0".ToLower() || ((String)cellD7.FormulaR1C1).ToString().ToLower() == "=0".ToLower())
                        {


                            passmarkvalue++;

                           
                        }
                        else if (((String)cellD7.FormulaR1C1).ToString().ToLower() == "=AVERAGEIFS(Daily!R'&T29:T'&38,".ToLower() ||
                                             ((String)cellD7.FormulaR1C1).ToString().ToLower() == " = AVERAGEIFS(Daily!R'&T29:T'&38,".ToLower())
                        {
                            passmarkvalue++;

                         
                        }
                        else if (((String)cellD7.FormulaR1C1).ToString().ToLower() == "=OR(F29<BfoDat,F38=2)")
                        {
                            passmarkvalue++;

                           
                        }
                    }
                    else
                    {




                        Range cellD7 = (Range)((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).get_Range("D7",
                            Type.Missing);
                        if (((String)cellD7.FormulaR1C1).ToString().ToLower() == "=\"PASS\"".ToLower() || ((String)cellD7.FormulaR1C1).ToString().ToLower() == "=\"FAIL\"".ToLower())
                        {

                            passmarkvalue++;

                           
                        }
                        else if (((String)cellD7.FormulaR1C1).ToString().ToLower() == "=0".ToLower())
                        {
                            passmarkvalue++;

                           
                        }
                        else if (((String)cellD7.FormulaR1C1).ToString().ToLower() == "=averageifs(daily!r'8:t'80,".ToLower())
                        {
                            passmarkvalue++;

                           
                        }
                        else if (((String)cellD7.FormulaR1C1).ToString().ToLower() == "=averageifs(daily!r'8:t'50,")
                        {
                            passmarkvalue++;

                           
                        }
                        else if (((String)cellD7.FormulaR1C1).ToString().ToLower() == "=averageifs(daily!r'8:t'86,")
                        {
                            passmarkvalue++;

                          
                        }
                        else if (((String)cellD7.FormulaR1C1).ToString().ToLower() == "=and(f8<bfodat_t,f10<bfodat_fail )")
                        {
                            passmarkvalue++;

                           
                        }
                    }

                    #region Check File Saved

                    // The reason string is three times the count, so it is "3" after a match and
                    // "0" otherwise.
                    if (ResultReporter.Report(mainquestionno, passmarkvalue, (passmarkvalue + passmarkvalue + passmarkvalue).ToString().Trim()) == true)
                    {
                        return 1;
                    }
                    #endregion Check File Saved
                }
            }

            // Also reached when no workbook is open or when Report returns false.
            return 0;
            #endregion Main
        }

        /// <summary>
        /// Gives one mark only when the active sheet's contents are protected, its B1 is locked and
        /// its B2 is unlocked. After that the first worksheet must also unprotect with the stored
        /// password.
        /// </summary>
        public static int UnprotectActiveSheet(int mainquestionno)
        {


            #region Main
            int passmarkvalue = 0;

            string Reasonofcheck = "";

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    // Each condition is nested, so the first one that fails leaves the mark at 0
                    // and the reason empty. Report is still called in that case.
                    if (((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).ProtectContents == true)
                    {
                        if ((bool)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).get_Range("B1").Locked == true)
                        {
                            if ((bool)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).get_Range("B2").Locked == false)
                            {
                                // Within this branch B1 is known to be locked, so the reason is
                                // always the text "True" here.
                                Reasonofcheck = ((bool)((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).get_Range("B1").Locked).ToString();

                                // The unprotect call targets Worksheets[1], which is not
                                // necessarily the active sheet checked above.
                                try
                                {

                                    ((Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1])
                                    .Unprotect("SHEET_PASSWORD");
                                }
                                catch
                                {
                                    // Returns 0 straight away when the unprotect call fails, so
                                    // Report is not called for this question.
                                    return 0;
                                }

                                passmarkvalue++;
                            }


                        }
                    }

                    #region Check File Saved

                    // The reason is "True" when all three sheet conditions held and empty
                    // otherwise.
                    if (ResultReporter.Report(mainquestionno, passmarkvalue, Reasonofcheck.ToString().Trim()) == true)
                    {
                        return 1;
                    }
                    #endregion Check File Saved
                }
            }

            return 0;

            #endregion Main
        }

        /// <summary>
        /// Compares the R1C1 formula text of F5 to F24 on the active sheet with the number five
        /// greater than the row. For example, F5 must read "10" and F24 must read "29".
        /// </summary>
        public static int CheckRowSequence(int mainquestionno)
        {



            #region Main
            int passmarkvalue = 0;
            int j = 0;

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {


                    bool decide = false;

                    // Any mismatch sets decide to true. The loop does not stop early, so all 20
                    // cells are always read.
                    for (j = 5; j <= 24; j++)
                    {
                        if (((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).get_Range("F" + j,
                            Type.Missing).FormulaR1C1.ToString() !=
                             (5 + j).ToString())
                        {
                            if (((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).get_Range("F" + j,
                            Type.Missing).FormulaR1C1.ToString() !=
                             (5 + j).ToString())
                            {
                                decide = true;
                            }
                        }
                    }



                    // This increment runs whatever the loop found, so the mark passed to Report is
                    // 1. The loop's outcome is carried only in the reason, which is "True" when
                    // some cell differed.
                    passmarkvalue++;
                    #region Check File Saved

                    if (ResultReporter.Report(mainquestionno, passmarkvalue, decide.ToString().Trim()) == true)
                    {
                        return 1;
                    }
                    #endregion Check File Saved
                }
            }

            return 0;
            #endregion Main
        }

        /// <summary>
        /// Gives one mark when B9 on the first sheet of the application refers to Inputs!C10.
        /// Dollar signs are removed from both sides first, so absolute, mixed and relative forms
        /// all match, for example "=Inputs!$C$10" and "=Inputs!C$10".
        /// </summary>
        public static int CheckHeaderText(int mainquestionno)
        {


            #region Main
            int passmarkvalue = 0;

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {


                    if (((Worksheet)ExcelHost.Application2.Sheets[1]).get_Range("B9").Formula.ToString().Replace("$", "") == "=Inputs!$C$10".Replace("$", ""))
                    {
                        passmarkvalue++;

                    }


                    #region Check File Saved

                    // The reason is eight times the count, so it is "8" on a match and "0"
                    // otherwise.
                    if (ResultReporter.Report(mainquestionno, passmarkvalue, (passmarkvalue + passmarkvalue + passmarkvalue + passmarkvalue + passmarkvalue + passmarkvalue + passmarkvalue + passmarkvalue) + "") == true)
                    {
                        return 1;

                    }
                    #endregion Check File Saved
                }
            }

            return 0;
            #endregion Main
        }

        /// <summary>
        /// Checks rows 3 to 13 across six columns on the first sheet. Each cell must equal the cell
        /// in the same column at the row given by StringTable.Decode(38012), multiplied by column C
        /// of the same row.
        /// </summary>
        public static int CheckNumericProducts(int mainquestionno)
        {



            #region Main
            int passmarkvalue = 0;
            int i = 0;

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {

                    Boolean decide = false;

                    try
                    {
                        // Column letters come from MaintenanceRunner.Chr applied to codes 67 to
                        // 72, so each row makes six comparisons.
                        for (int j = 3; j <= 13; j++)
                        {
                            for (i = 67; i <= 72; i++)
                            {
                                // Each value is unboxed to double, so an empty or text cell
                                // throws. Control then goes to the catch block.
                                if ((double)((Worksheet)ExcelHost.Application2.Sheets[1]).get_Range(MaintenanceRunner.Chr(i) + j).get_Value(Type.Missing) !=
                                  (double)((Worksheet)ExcelHost.Application2.Sheets[1]).get_Range(MaintenanceRunner.Chr(i) + StringTable.Decode(38012)).get_Value(Type.Missing) *
                                  (double)((Worksheet)ExcelHost.Application2.Sheets[1]).get_Range("C" + j).get_Value(Type.Missing))
                                {
                                    decide = true;
                                    // This break leaves only the inner column loop. The outer loop
                                    // still goes on to the remaining rows.
                                    break;
                                }
                            }
                        }



                        // Reached only when no cell threw, so the mark is 1 even if a product
                        // differed. A difference is reported only through decide.
                        passmarkvalue++;
                    }
                    catch
                    {
                        // When a cell throws, the increment above is skipped, so the mark stays 0
                        // and the reason is "True".
                        decide = true;
                    }
                   
                    #region Check File Saved

                    if (ResultReporter.Report(mainquestionno, passmarkvalue, decide.ToString().Trim()) == true)
                    {
                        return 1;
                    }
                    #endregion Check File Saved
                }
            }

            return 0;
            #endregion Main
        }

        /// <summary>
        /// Checks how the first data series of the chart on sheet 1 is filled. The test chosen
        /// depends on the ExtendedCheck flags of this class.
        /// </summary>
        public static int CheckChartFill(int mainquestionno)
        {


            #region Main
            int passmarkvalue = 0;
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {

                    ((Workbook)ExcelHost.Application2.Workbooks[1]).Activate();


                    ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Select(Type.Missing);




                    ((Worksheet)ExcelHost.ActiveWorkbook.Sheets[1]).Shapes.Item(1).Select(Type.Missing);


                    // The workbook activation and the sheet and shape selections come first
                    // because the chart is read through the window's ActiveChart, which follows
                    // the current selection. Selecting Shapes.Item(1) is what makes that chart
                    // active.
                    SeriesCollection myseries = (SeriesCollection)((Chart)ExcelHost.Application2.Windows[1].ActiveChart).SeriesCollection(Type.Missing);




                    // When any of the four flags is set, the active sheet must hold exactly one
                    // shape and series 1 must have a picture fill.
                    if (ExtendedCheckOne == true || ExtendedCheckTwo == true || ExtendedCheckThree == true || ExtendedCheckFour == true)
                    {

                        if (((Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Shapes.Count == 1)
                        {
                            if (myseries.Item(1).Fill.Type == Microsoft.Office.Core.MsoFillType.msoFillPicture)
                            {


                                passmarkvalue++;

                            }
                        }

                    }
                    else
                    {
                      // Otherwise the series texture name must equal DatabasePath plus "TEMP.jpg",
                      // ignoring case, and that file must no longer exist on disk.
                      if (myseries.Item(1).Fill.TextureName.ToString().ToLower() == (StateHolder.DatabasePath + "TEMP.jpg").ToLower())
                        {
                            if (File.Exists(StateHolder.DatabasePath + "TEMP.jpg") == false)
                            {

                                passmarkvalue++;

                            }
                        }
                    }



                    #region Check File Saved

                    // The reason is four times the count, so it is "4" or "0".
                    if (ResultReporter.Report(mainquestionno, passmarkvalue, (passmarkvalue + passmarkvalue + passmarkvalue + passmarkvalue) + "") == true)
                    {
                        return 1;
                    }
                    #endregion Check File Saved
                }
            }
            // Also returned when no workbook is open or when Report returns false.
            return 0;
            #endregion Main
        }

        /// <summary>
        /// Checks the R1C1 formulas in F5 to F9 of the first sheet against pairs of StringTable
        /// entries. Each pair is joined by two MaintenanceRunner.Chr(34) values, with separate
        /// accepted lists for the "Office_2007" version and every other version.
        /// </summary>
        public static int CheckCellTextPattern(int mainquestionno)
        {



            #region Main
            int passmarkvalue = 0;

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {

                    Boolean decide = false;

                    try
                    {
                        for (int i = 5; i <= 9; i++)
                        {
                            // Every "VLOOKUP" is rewritten as "VLOOKUP_OP" before any test, so all
                            // later comparisons see the rewritten text.
                            string givenFormula = (((Worksheet)ExcelHost.Application2.Sheets[1]).get_Range("F" + i,
                               Type.Missing).FormulaR1C1).ToString().Replace("VLOOKUP", "VLOOKUP_OP");

                            // A cell passes this gate only when its formula holds Chr(34), "$" and
                            // Chr(34) in sequence. Any other cell ends the loop with decide set to
                            // true.
                            if (givenFormula.Contains(MaintenanceRunner.Chr(34) + "$" + MaintenanceRunner.Chr(34)))
                            {
                                // Removing every "$" turns that Chr(34) "$" Chr(34) run into two
                                // adjacent Chr(34) values. This is why each expected string has
                                // two Chr(34) between its decoded halves.
                                givenFormula = givenFormula.Replace("$", "");
                                if (StateHolder.AccessVersion == "Office_2007")
                                {

                                    // A match moves on to the next row. A row that matches none of
                                    // the accepted forms falls through, sets decide and stops the
                                    // loop.
                                    if (givenFormula == StringTable.Decode(415037) + MaintenanceRunner.Chr(34) + MaintenanceRunner.Chr(34) + StringTable.Decode(415054))
                                    {
                                        continue;
                                    }
                                    else if (givenFormula == StringTable.Decode(415069) + MaintenanceRunner.Chr(34) + MaintenanceRunner.Chr(34) + StringTable.Decode(415110))
                                    {
                                        continue;
                                    }
                                    else if (givenFormula == StringTable.Decode(415127) + MaintenanceRunner.Chr(34) + MaintenanceRunner.Chr(34) + StringTable.Decode(415110))
                                    {
                                        continue;
                                    }
                                    else if (givenFormula == StringTable.Decode(403233) + MaintenanceRunner.Chr(34) + MaintenanceRunner.Chr(34) + StringTable.Decode(415158))
                                    {
                                        continue;
                                    }
                                    else if (givenFormula == StringTable.Decode(403233) + MaintenanceRunner.Chr(34) + MaintenanceRunner.Chr(34) + StringTable.Decode(415199))
                                    {
                                        continue;
                                    }


                                    decide = true;
                                    break;
                                }
                                else
                                {


                                    // Versions other than "Office_2007" accept three forms, and
                                    // the first half of each differs from the 2007 list.
                                    if (givenFormula == StringTable.Decode(415242) + MaintenanceRunner.Chr(34) + MaintenanceRunner.Chr(34) + StringTable.Decode(415259))
                                    {
                                        continue;
                                    }
                                    else if (givenFormula == StringTable.Decode(415274) + MaintenanceRunner.Chr(34) + MaintenanceRunner.Chr(34) + StringTable.Decode(415315))
                                    {
                                        continue;
                                    }
                                    else if (givenFormula == StringTable.Decode(415332) + MaintenanceRunner.Chr(34) + MaintenanceRunner.Chr(34) + StringTable.Decode(415315))
                                    {
                                        continue;
                                    }



                                    decide = true;
                                    break;
                                }
                            }
                            else
                            {
                                decide = true;
                                break;
                            }
                        }
                    }
                    catch
                    {
                        // Together with the increment below, an exception leaves the mark at 2 and
                        // the reason "True".
                        passmarkvalue++;
                        decide = true;
                    }

                    // Runs on every path, so the mark is 1 when no exception occurred, whether or
                    // not the formulas matched.
                    passmarkvalue++;
                    #region Check File Saved

                    // The reason is "True" when some row failed or an exception occurred, and
                    // "False" when all five rows matched.
                    if (ResultReporter.Report(mainquestionno, passmarkvalue, decide.ToString().Trim()) == true)
                    {
                        return 1;
                    }
                    #endregion Check File Saved
                }
            }

            return 0;
            #endregion Main
        }
    }
}
