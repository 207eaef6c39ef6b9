/*
 * Grades spreadsheet formulas by reading cells on the first worksheet of the active workbook
 * through Excel interop. It compares their lower-cased formula text with fixed accepted strings.
 * Each check is a static method taking a task number; it needs at least one open workbook and a
 * non-null active workbook, then counts matches, builds a note, and passes both to
 * ResultReporter.Report. A method returns 1 when Report returns true and 0 otherwise, including
 * when no workbook is open. A full match is reported as a count of 1 with the note "not_tested",
 * while the methods differ in what they pass when cells do not match.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Linq;


namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Checks the twenty cells D2:D21. For each one it strips one of two known prefixes, splits
        /// the rest on commas, and counts rows whose four pieces each equal one of two accepted
        /// forms.
        /// </summary>
        public static int CheckRowCodes(int taskNumber)
            {
            int matches;
            int row;
            string note;
            note = "";
           
            // Both guards must hold before any cell is touched; otherwise nothing is reported and
            // the method returns 0.
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    matches = 0;

                    // Indexed by row offset 0 to 19, the same as the loop; each slot holds the
                    // lower-cased formula or value of one cell.
                    string[] formulas = new String[20];
                    string[] values = new String[20];
                    
                    

                    for (row = 0; row < 20; row++)
                    {
                        // Starts empty so that a formula with neither known prefix yields zero
                        // parts and fails the count test below, rather than reusing the previous
                        // row's parts.
                        string[] parts = new String[] { };
                        try
                        {
                            // R1C1 notation writes relative references such as r[-1]c[1] the same
                            // way in every row, so one set of strings can be compared for all
                            // twenty cells.
                            formulas[row] = ((Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[2 + row, 4]).FormulaR1C1.ToString().ToLower();
                            // The value is read before any parsing; if it is null, ToString
                            // throws, the outer catch skips the row, and the row counts as no
                            // match even when its formula is right.
                            values[row] = ((Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[2 + row, 4]).Value.ToString().ToLower();
                            
                            // Replace removes every occurrence, so once the prefix is gone any
                            // further xlookup argument head inside the formula is removed too
                            // before the split on commas.
                            if (formulas[row].StartsWith("=iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],rc[-3],")){parts = formulas[row].Replace("=iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],rc[-3],","").Replace("_xlfn.xlookup(r[-1]c[1],rc[-3],", "").Split(',');}
                            else if (formulas[row].StartsWith("=iferror(iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],"))
                            {
                                // The iferror-wrapped form is parsed only when it also ends with
                                // this exact tail; otherwise parts stays empty for this row.
                                if (formulas[row].EndsWith(",r18c14:r19c14),0))"))
                                {parts = formulas[row].Replace("=iferror(iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],", "").Replace(",r18c14:r19c14),0))", "").Split(',');}
                            }

                            try
                            {
                                // Exactly four pieces are needed, and each nested test accepts one
                                // of two spellings for its position, so a row matches only when
                                // all four positions do.
                                if (parts.Count() == 4)
                            {
                                if (parts[0] == "default" || parts[0] == "=iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],omg!r15c3:r15c16,omg!r18c3:r18c16,0)),omg!r15c2:r15c16,18,0),")
                                {
                                    if (parts[1] == "omg!r16c2:r16c16" || parts[1] == "omg!r16c3:r16c16,0)),omg!r15c2:r15c16,19,0),")
                                    {
                                        if (parts[2] == "omg!r17c2:r17c16" || parts[2] == "omg!r17c3:r17c16,0)),omg!r15c2:r15c16,20,0),")
                                        {
                                            if (parts[3] == "0)),omg!r15c2:r15c16,21,0),)" || parts[3] == "0)),omg!r15c2:r15c16,21,0),")
                                            {
                                                matches++;
                                            }
                                        }
                                    }
                                }
                            }
                            }
                            catch { }
                            
                            
                        }
                        catch { }

                    }

                    // Only a perfect 20 of 20 becomes a single pass with the note "not_tested";
                    // for example, 19 matching rows are reported as a count of 19 with an empty
                    // note.
                    if (matches == 20)
                    {
                        note = "not_tested";
                        matches = 1;
                    }


                    {
                        // Report's boolean decides the return value; a false result falls through
                        // to return 0.
                        if (ResultReporter.Report(taskNumber, matches, "" + note) == true)
                        {
                            return 1;
                            
                        }

                    }


                }
            }

            return 0;
            }
            /// <summary>
            /// Checks the formula in H4 in up to three stages, each run only while no earlier stage
            /// matched, so matches ends as 0 or 1. No exception handling surrounds the cell reads,
            /// so a failing interop call propagates to the caller.
            /// </summary>
            public static int CheckHeaderCell(int taskNumber)
        {
            int matches;
            string note;
            note = "";


            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    matches = 0;
                    string formula;
    
                    if (matches == 0)
                    {
                        formula = ((Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[4, 8]).FormulaR1C1.ToString().ToLower();
                        // First stage compares the R1C1 formula with fixed strings, with and
                        // without _xlfn. prefixes and with one or two trailing empty arguments.
                        if (formula == "=iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],omg!r15c3:r15c16,omg!r18c3:r18c16,0)),omg!r15c2:r15c16,18,0),)" || formula == "=iferror(iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],omg!r15c3:r15c16,omg!r18c3:r18c16,0)),omg!r15c2:r15c16,18,0),),)" 
                            || formula == "=iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],omg!r15c3:r15c16,omg!r18c3:r18c16,0)),omg!r15c2:r15c16,18,0),,)" || formula == "=iferror(iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],omg!r15c3:r15c16,omg!r18c3:r18c16,0)),omg!r15c2:r15c16,18,0),),)"
                            || formula == "=_xlfn.iferror(_xlfn.iz2urimage(_xlfn.flookup(sum(_xlfn.xlookup(r[-1]c[1],omg!r15c3:r15c16,omg!r18c3:r18c16,0)),omg!r15c2:r15c16,18,0),),)" || formula == "=_xlfn.iz2urimage(_xlfn.flookup(sum(_xlfn.xlookup(r[-1]c[1],omg!r15c3:r15c16,omg!r18c3:r18c16,0)),omg!r15c2:r15c16,18,0),,)" 
                            || formula == "=_xlfn.iferror(_xlfn.iz2urimage(_xlfn.flookup(sum(_xlfn.xlookup(r[-1]c[1],omg!r15c3:r15c16,omg!r18c3:r18c16,0)),omg!r15c2:r15c16,18,0),,)" || formula == "=_xlfn.iz2urimage(_xlfn.flookup(sum(_xlfn.xlookup(r[-1]c[1],omg!r15c3:r15c16,omg!r18c3:r18c16,0)),omg!r15c2:r15c16,18,0),)")
                        {
                            matches = matches + 1;
                            note = "not_tested";
                        }
                    }

                    if (matches == 0)
                    {
                        // Second stage reads the A1-style Formula property instead of FormulaR1C1
                        // and normalizes it before comparing.
                        formula = ((Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[4, 8]).Formula.ToString().ToLower();
                        // The replacements run in order: iferror becomes iif, _xlfn. and "_2," are
                        // dropped, then two references are rewritten. Every accepted string begins
                        // with =iz2urimage, so a formula wrapped in iferror cannot match here.
                        formula = formula.Replace("iferror", "iif").Replace("_xlfn.", "").Replace("omg!r15c3","r18c2").Replace("_2,","").Replace("r[-1]c[1]", "r18c15");
                        // Contains on the array tests whole-string equality with each entry, not a
                        // prefix match, so the normalized formula must equal one entry exactly.
                        if (new[] {"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r18c2:r18c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([0]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([1]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([2]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([3]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([4]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([5]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([6]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([7]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([8]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([9]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([10]c2):c15"}.Contains(formula))
                            {
                            matches = matches + 1;note = "not_tested";


                        }
                    }

                    if (matches == 0)
                    {
                        // Reads the R1C1 text again because the second stage left formula holding
                        // normalized A1 text; this stage accepts forms with a space before the
                        // omg! range argument.
                        formula = ((Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[4, 8]).FormulaR1C1.ToString().ToLower();
                        if (formula == "=iferror(iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)), omg!r15c2:r15c15,18,0),)"
                        || formula == "=_xlfn.iferror(_xlfn.iz2urimage(_xlfn.flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)), omg!r15c2:r15c15,18,0),)"
                        || formula == "=iferror(iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)), omg!r15c2:r15c15,18,0),,)"
                        || formula == "=_xlfn.iferror(_xlfn.iz2urimage(_xlfn.flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)), omg!r15c2:r15c15,18,0),,)"
                        || formula == "=iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)), omg!r15c2:r15c15,18,0),)"
                        || formula == "=_xlfn.iz2urimage(_xlfn.flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)), omg!r15c2:r15c15,18,0),)"
                        || formula == "=iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)), omg!r15c2:r15c15,18,0),,)"
                        || formula == "=_xlfn.iz2urimage(_xlfn.flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)), omg!r15c2:r15c15,18,0),,)")
                        {
                            matches = matches + 1;
                            note = "not_tested";

                        }
                    }


                    {
                        // matches is 0 or 1 here, and the note is empty unless a stage matched.
                        if (ResultReporter.Report(taskNumber, matches, "" + note) == true)
                        {
                            return 1;

                        }
                    }


                }
            }

            return 0;
        }
        /// <summary>
        /// Checks the R1C1 formulas in row 10 against two accepted strings; a cell that throws
        /// while being read simply does not count.
        /// </summary>
        public static int CheckRowTen(int taskNumber)
        {
            int matches;
            int column;
            string text;
            text = "";

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    matches = 0;
                    Excel.Worksheet ws = (ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet);

                    // column runs from 1 to 8, so the cells read are columns 4 to 11 of row 10,
                    // eight cells in all.
                    for (column = 1; column < 9; column++)
                    {
                        try
                        {
                            // text is reused: it holds the last formula read without error and
                            // becomes the note when fewer than seven cells match.
                            text = ((Excel.Range)ws.Cells[10, 3 + column]).FormulaR1C1.ToString().ToLower();

                            if (text == "=flookup(sum(r[-3]c:r[-2]c),r6c2:r9c5" || text == "=if(r[6]c=\"\",\"\",")
                            { matches++; }

                        }
                        catch { }

                    }

                    // Seven or eight matching cells pass as a count of 1 with the note
                    // "not_tested"; for example, 6 matches are reported as 6, with the last
                    // formula read as the note.
                    if (matches >= 7)
                    {
                        text = "not_tested";
                        matches = 1;}


                    {
                        if (ResultReporter.Report(taskNumber, matches, "" + text) == true)
                        {
                            return 1;

                        }
                    }
                }
            }

            return 0;
        }
        /// <summary>
        /// Checks the formula in H4 in up to four stages, each tried only while no earlier one
        /// matched. The stages differ in which formula property they read, the normalization they
        /// apply, and the spacing around the omg! argument.
        /// </summary>
        public static int CheckCellFour(int taskNumber)

            {

            int matches;
            string note;
            note = "";
            
            if (ExcelHost.Application2.Workbooks.Count > 0)
            {

                if (ExcelHost.ActiveWorkbook != null)
                {
                    matches = 0;
                    string formula;
                    formula = ((Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[4, 8]).FormulaR1C1.ToString().ToLower();
                    // Value is read as text; an empty H4 gives an empty string.
                    string value = Convert.ToString((object)((Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[4, 8]).Value).ToLower();

                    // First stage accepts R1C1 forms with a single space before the comma that
                    // precedes the omg! range.
                    if (formula == "=iferror(iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)) , omg!r15c2:r15c15,18,0),)"|| formula == "=iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)) , omg!r15c2:r15c15,18,0),,)"
                        || formula == "=iferror(iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)) , omg!r15c2:r15c15,18,0),,)" || formula == "=iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)) , omg!r15c2:r15c15,18,0),)")
                        {matches++;note = "not_tested";}

                    if (matches == 0)
                    {
                        formula = ((Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[4, 8]).Formula.ToString().ToLower();
                        // Only three replacements are applied here, so "_2," stays in the text
                        // that is compared with the same twelve entries as in CheckHeaderCell.
                        formula = formula.Replace("iferror", "iif").Replace("_xlfn.", "").Replace("omg!r15c3", "r18c2");
                        if (new[] {"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r18c2:r18c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([0]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([1]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([2]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([3]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([4]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([5]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([6]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([7]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([8]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([9]c2):c15"
                        ,"=iz2urimage(flookup(sum(xlookup(r18c15,r18c2:r18c15,r([10]c2):c15"
                        }.Contains(formula))
                        { matches++;note = "not_tested";}
               
                
                    }

                    // Re-reads the R1C1 text, because formula now holds normalized A1 text, and
                    // accepts forms with two spaces before that comma, with or without _xlfn.
                    // prefixes.
                    if (matches == 0)
                    {
                        formula = ((Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[4, 8]).FormulaR1C1.ToString().ToLower();
                        if (formula == "=iferror(iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0))  , omg!r15c2:r15c15,18,0),)" || formula == "=_xlfn.iferror(_xlfn.iz2urimage(_xlfn.flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0))  , omg!r15c2:r15c15,18,0),)"
                        || formula == "=iferror(iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0))  , omg!r15c2:r15c15,18,0),,)" || formula == "=_xlfn.iferror(_xlfn.iz2urimage(_xlfn.flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0))  , omg!r15c2:r15c15,18,0),,)"
                        || formula == "=iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0))  , omg!r15c2:r15c15,18,0),)"
                        || formula == "=_xlfn.iz2urimage(_xlfn.flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0))  , omg!r15c2:r15c15,18,0),)"
                        || formula == "=iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0))  , omg!r15c2:r15c15,18,0),,)"
                        || formula == "=_xlfn.iz2urimage(_xlfn.flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0))  , omg!r15c2:r15c15,18,0),,)")
                        {
                            matches = matches + 1;note = "not_tested";
                        }
                    }

                    if (matches == 0)
                    {
                        // Fourth stage uses the same two-space forms but with xlookup written
                        // without the _xlfn. prefix.
                        formula = ((Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[4, 8]).FormulaR1C1.ToString().ToLower();
                        string cellValue = Convert.ToString((object)((Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[4, 8]).Value).ToLower(); 
                        if (formula == "=iferror(iz2urimage(flookup(sum(xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0))  , omg!r15c2:r15c15,18,0),)" ||formula == "=iferror(iz2urimage(flookup(sum(xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0))  , omg!r15c2:r15c15,18,0),,)"
                        || formula == "=iz2urimage(flookup(sum(xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0))  , omg!r15c2:r15c15,18,0),,)" || formula == "=iz2urimage(flookup(sum(xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0))  , omg!r15c2:r15c15,18,0),)")
                        {
                            matches = matches + 1;note = "not_tested";
                        }
                    }



                    {
                        // Reports 0 or 1; the note is "not_tested" only when a stage matched.
                        if (ResultReporter.Report(taskNumber, matches, "" + note) == true)
                        {
                            return 1;

                        }
                    }


                }
            }

            return 0;
        }
        /// <summary>
        /// Checks the R1C1 formula in C15 against one exact string.
        /// </summary>
        public static int CheckCellFifteen(int taskNumber)
        {
            int matches = 0;
            string note;
            note = "";

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                            // note first holds the lower-cased formula; when it does not match,
                            // that formula text is what Report receives as the note.
                            note = ((Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[15, 3]).FormulaR1C1.ToString().ToLower();

                    if (note == "=iferror(iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],r18c2:r15c15,r18c2:r18c15)),omg!r15c2:r15c15,18,0),,"){matches++;note = "not_tested";}

                    {
                        if (ResultReporter.Report(taskNumber, matches, "" + note) == true)
                        {
                            return 1;

                        }
                    }


                }
            }

            return 0;
        }
        /// <summary>
        /// Checks only that the R1C1 formula in C3 begins with the given iferror and xlookup head;
        /// the rest of the formula is not examined.
        /// </summary>
        public static int CheckPrefixCell(int taskNumber)
        {
            int matches = 0;
            string note;
            note = "";

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    note = ((Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[3, 3]).FormulaR1C1.ToString().ToLower();

                    if (note.StartsWith("=iferror(iz2urimage(flookup(sum(_xlfn.xlookup(r[-1]c[1],")) {matches++;note = "not_tested";}


                }

                {
                    // This report sits outside the ActiveWorkbook check, so with workbooks open
                    // but no active workbook it still reports 0 with an empty note.
                    if (ResultReporter.Report(taskNumber, matches, "" + note) == true)
                    {
                        return 1;

                    }
                }
            }

            return 0;
        }
        /// <summary>
        /// Compares the lower-cased R1C1 formula of G7 with the accepted strings.
        /// </summary>
        public static int CheckCellSeven(int taskNumber)
        {
            int matches;

            if (ExcelHost.Application2.Workbooks.Count > 0)
            {
                if (ExcelHost.ActiveWorkbook != null)
                {
                    matches = 0;
                    Excel.Range cell = (Excel.Range)(ExcelHost.ActiveWorkbook.Sheets[1] as Excel.Worksheet).Cells[7, 7];
                    // Both sides are compared after removing _xlfn. and "_2,", so prefixed and
                    // unprefixed versions match the same string; the two alternatives differ only
                    // in the number of trailing empty arguments.
                    if (cell.FormulaR1C1.ToString().ToLower().Replace("_xlfn.", "").Replace("_2,","") == "=iz2urimage(flookup(sum(xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)),omg!r15c2:r15c15,18,0),)"
                    || cell.FormulaR1C1.ToString().ToLower().Replace("_xlfn.", "").Replace("_2,", "") == "=iz2urimage(flookup(sum(xlookup(r[-1]c[1],r18c2:r18c15,r18c2:r18c15,0)),omg!r15c2:r15c15,18,0),,)")
                    {
                        matches = matches + 1;
                    }
                    

                    {
                        // The note is 128 times matches, written as text: no match gives "0", and
                        // a match gives 126 + 1 + 1 = "128".
                        if (ResultReporter.Report(taskNumber, matches, "" + (matches * 126 + matches + matches).ToString().Trim()) == true)
                        {
                            return 1;

                        }
                    }


                }
            }

            return 0;
        }
    }

}
