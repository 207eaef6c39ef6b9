/*
 * Grades one exercise by reading the active Excel workbook through Interop and comparing cells,
 * styles, conditional formats, form controls, charts, pivot tables, a watch and formulas against
 * fixed expected values. Each passed check adds one to d and records its task number through
 * Diagnostics2.FindingRecorder; the task numbers do not follow the order of the checks. Most
 * checks sit in their own try/catch, so a missing sheet, empty cell or absent property skips only
 * that check, but sheet lookups placed outside a try can end the method with an exception. Sheet
 * names take a prefix chosen from StateHolder.AccessVersion. After the in-memory checks the
 * workbook is saved and closed and Excel quits, the saved package is extracted into a folder under
 * the application data path for one XML check, and d goes to ResultReporter.Report, which decides
 * whether d or a stored score is returned.
 */
using System;
using System.Linq;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;

namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// Returns the stored Score of DynamicBinder.Entries[StateHolder.ResultIndex] when
        /// ResultReporter.Report returns true, and otherwise returns the count d. exerciseId is
        /// passed unchanged to every Record call and to Report, so all findings of one run share
        /// it.
        /// </summary>
        public static int ScoreWorkbook4(int exerciseId)
        {
            // Running count of passed checks. It has no cap per task: the shape loop further down
            // can add one for each matching shape, so tasks 6 to 9 may each count more than once.
            int d = 0;
            // Scratch counter that several checks share. It is reset before the chart test, the
            // presentation-sheet cells, the conditional-format scoring and the CONVERT row check,
            // and each of those compares it with its own target.
            int e = 0;
            // Folder under the roaming application data path, built by plain string concatenation
            // with a backslash. The saved workbook package is later extracted here and one of its
            // XML parts is read.
            string pasta = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            pasta += "\\_múl˃tîplos_teê›tes_vàlìdos_take5";

            // PrepareFolder receives the same path before the delete and re-create steps that
            // follow.
            MaintenanceRunner.PrepareFolder(pasta);

            try
            {
                // The recursive delete removes any earlier extraction, so the XML read at the end
                // comes from this run's package. A failure, such as a folder that does not exist
                // yet, is swallowed.
                System.IO.Directory.Delete(pasta, true);
            }
            catch
            { }
            try
            {
                // Re-creates the empty folder that ExtractPackage writes into later.
                // CreateDirectory does not fail when the folder already exists.
                System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(pasta);
            }
            catch
            { }
            // Prefix placed before sheet names: with version "2015" the first sheet is looked up
            // as "ficheiro1-figuraA", with "2010" as "20101-figuraA". Any other version leaves it
            // empty, so the bare names are used. The three version tests are exclusive, so at most
            // one assignment runs.
            string sufixo = "";
            if (StateHolder.AccessVersion == "2015")
            {
                sufixo = "ficheiro";
            }
            if (StateHolder.AccessVersion == "2010")
            {
                sufixo = "2010";
            }
            if (StateHolder.AccessVersion == "2007")
            {
                sufixo = "2007";
            }
            // Flag used by the loop checks below. It turns true as soon as one item breaks the
            // rule being checked, and a check passes only if it is still false when its loop ends.
            bool encontrou = false;
            Excel.Range range = null;
            Excel.Worksheet worksheet = null;
            try
            {
                // Task 25 reads cell D18 (row 18, column 4) on the first sheet and passes only
                // when CountCellObjects(true, range) returns exactly 3.
                worksheet = (Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[sufixo + "1-figuraA"];
                range = (Excel.Range)worksheet.Cells[18, 4];

                if (CountCellObjects(true, range) == 3)
                {
                    d++;//ok
                    Diagnostics2.FindingRecorder.Record(exerciseId, 25, true);
                }
            }
            catch
            { }

            try
            {
                // Saves the workbook before the remaining checks. If the save throws, the active
                // workbook is replaced by the first open workbook returned by GetOpenWorkbooks,
                // which is index 1 because Interop collections start at 1.
                ExcelHost.ActiveWorkbook.Save();
            }
            catch
            {
                try
                {
                    ExcelHost.ActiveWorkbook = null;
                    Excel.Workbooks wbs = null;
                    GetOpenWorkbooks(ref wbs);
                    ExcelHost.ActiveWorkbook = wbs[1];
                }
                catch
                { }
            }
            //********* Folha 1

            worksheet = (Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[sufixo + "1-figuraB"];

            try
            {
                Excel.Range cella2c101 = (Excel.Range)worksheet.get_Range("c101");
                // Task 1 needs every link of this chain: C101 text with its double quotes removed,
                // then E101, E103 and E110 as exact strings, then a workbook that is not shared.
                // An empty cell returns a null value, so ToString throws and the catch leaves the
                // task unscored.
                if (cella2c101.get_Value().ToString().Replace("\"", "") == "section A – perimeter and area")   //ok
                {
                    Excel.Range cella2e101 = (Excel.Range)worksheet.get_Range("e101");
                    if (cella2e101.get_Value().ToString()=="Medium")   //ok tamanho ficha
                    {
                        Excel.Range cella2e103 = (Excel.Range)worksheet.get_Range("e103");
                        if (cella2e103.get_Value().ToString() == "Portrait")  //ok posição da ficha
                        {
                            Excel.Range cella2e110 = (Excel.Range)worksheet.get_Range("e110");
                            if (cella2e110.get_Value().ToString() == "Wordwrap text if too long")  //ok
                            {
                                if (ExcelHost.ActiveWorkbook.MultiUserEditing == false)  //ok
                                {
                                    d++;
                                    Diagnostics2.FindingRecorder.Record(exerciseId, 1, true);
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }

            try
            {
                // Runs after task 1 has read MultiUserEditing, so that check sees the sharing
                // state before these calls can alter it. With alerts off, AcceptAllChanges and
                // ExclusiveAccess run without dialogs.
                ExcelHost.Application2.DisplayAlerts = false;  //para o save não pedir permissões
                ExcelHost.ActiveWorkbook.AcceptAllChanges();
                bool exclusive = ExcelHost.ActiveWorkbook.ExclusiveAccess();
            }
            catch
            { }



            try
            {
                // Task 2 looks up a named style in the workbook. Its interior colour must equal
                // the fixed integer, and its number format must contain the given fraction
                // pattern. A missing style makes the indexer throw and the task is skipped.
                Excel.Style style = ExcelHost.ActiveWorkbook.Styles["figura A - segurança factos"];
                if (style.Interior.Color == 15773696)   //ok  figura A - segurança factos
                {
                    if (style.NumberFormat.ToString().Contains(@"0\ ?/?"))   //ok  figura A - segurança factos
                    {
                        d++;
                        Diagnostics2.FindingRecorder.Record(exerciseId, 2, true);
                    }
                }
            }
            catch
            { }


            //********* Folha 2

            encontrou = false;
            // Task 4 still uses the 1-figuraB sheet despite the heading above. It scans column B
            // from row 2 to row 25, 24 cells in all, and each cell's first format condition must
            // be the colour scale described below.
            for (int i = 2; i <= 25; i++)
            {
                range = (Excel.Range)worksheet.Cells[i, 2];
                try
                {
                    Excel.ColorScale cs = (Excel.ColorScale)range.FormatConditions[1];
                    // The colour checks are only reached when the scale has 3 criteria. Any other
                    // count or colour sets encontrou and ends the scan.
                    // Any exception, such as a cell with no format condition or a condition that
                    // is not a ColorScale, also sets encontrou and ends the scan.
                    if (cs.ColorScaleCriteria.Count == 3)
                    {
                        if (cs.ColorScaleCriteria[1].FormatColor.ColorIndex == (Excel.XlColorIndex)38)   //ok
                        {
                            if (cs.ColorScaleCriteria[2].FormatColor.ColorIndex == (Excel.XlColorIndex)36)   //ok
                            {
                                if (cs.ColorScaleCriteria[3].FormatColor.ColorIndex == (Excel.XlColorIndex)50)   //ok
                                {
                                    // Only a cell whose three criteria all carry the expected
                                    // colour indexes reaches this continue. It skips the flag
                                    // assignment and moves on to the next row.
                                    continue;
                                }
                            }
                        }
                    }
                    encontrou = true;
                    break;
                }
                catch
                {
                    encontrou = true;
                    break;
                }
            }
            // Passes only when none of the 24 rows broke the loop. A row that failed at any depth
            // of the nested tests set the flag and ended the scan.
            if (encontrou == false)
            {
                d++;
                Diagnostics2.FindingRecorder.Record(exerciseId, 4, true);
            }

            try
            {
                // Task 5 reads the comment on B1. The text is trimmed and lower-cased and only its
                // ending is compared, so any author prefix Excel puts at the start is ignored.
                // Version "2010" has no branch here, so task 5 cannot pass for it.
                range = (Excel.Range)worksheet.Cells[1, 2];

                if (StateHolder.AccessVersion == "2015")
                {
                    if (range.Comment != null)
                    {
                        if (range.Comment.Text().Trim().ToLower().EndsWith("this text will be shown on the top"))  //ok é tudo minúsculas
                        {
                            d++;
                            Diagnostics2.FindingRecorder.Record(exerciseId, 5, true);
                        }
                    }

                }
                else if (StateHolder.AccessVersion == "2007")
                {
                    if (range.Comment != null)
                    {
                        if (range.Comment.Text().Trim().ToLower().EndsWith("todo de imagem comprimida"))
                        {
                            d++;
                            Diagnostics2.FindingRecorder.Record(exerciseId, 5, true);
                        }
                    }
                }
            }
            catch
            { }
            try
            {
                // Goes through every shape on the 1-figuraB sheet. Each shape has its own try, so
                // a shape that throws, for example when FormControlType is read on something that
                // is not a form control, is skipped and the loop continues with the next shape.
                foreach (Excel.Shape shape in worksheet.Shapes)
                {
                    try
                    {
                        // The first block handles non-chart shapes. A check box is tested for task
                        // 6, and the else branch repeats the non-chart test, so every other
                        // non-chart shape falls through to the list-box test for task 7.
                        if (shape.HasChart == Microsoft.Office.Core.MsoTriState.msoFalse)
                        {
                            if (shape.FormControlType == Excel.XlFormControl.xlCheckBox)
                            {
                                // The alternative text is lower-cased before comparison, and the
                                // expected text depends on the version. Version "2010" matches
                                // neither alternative.
                                if ((StateHolder.AccessVersion == "2015" && shape.AlternativeText.ToLower() == "thumbs up") ||   //ok
                                    (StateHolder.AccessVersion == "2007" && shape.AlternativeText.ToLower() == "is compression comment"))  //ok  2007
                                {
                                    // The linked cell is accepted in either absolute ($L$2) or
                                    // relative (L2) form, because both strings are compared.
                                    if (shape.ControlFormat.LinkedCell == "$L$2" || shape.ControlFormat.LinkedCell == "L2")   //ok
                                    {
                                        d++;
                                        Diagnostics2.FindingRecorder.Record(exerciseId, 6, true);
                                    }
                                }
                            }
                            else
                                if (shape.HasChart == Microsoft.Office.Core.MsoTriState.msoFalse)
                            {
                                if (shape.FormControlType == Excel.XlFormControl.xlListBox)
                                {
                                    if (shape.ControlFormat.LinkedCell == "$L$3" || shape.ControlFormat.LinkedCell == "L3")   //ok
                                    {
                                        // The list must be filled from Q3:Q21 on either of the two
                                        // named sheets, written exactly as one of these two
                                        // strings.
                                        if (shape.ControlFormat.ListFillRange == "'1-figuraB'!$Q$3:$Q$21" || shape.ControlFormat.ListFillRange == "'1-figuraC'!$Q$3:$Q$21")   //ok
                                        {
                                            d++;
                                            Diagnostics2.FindingRecorder.Record(exerciseId, 7, true);
                                        }
                                    }
                                }
                            }
                        }

                        // This second, independent test runs for every shape, including one
                        // already handled above. Non-chart shapes are tested as a button for task
                        // 8, and chart shapes go to the else branch for task 9.
                        if (shape.HasChart == Microsoft.Office.Core.MsoTriState.msoFalse)
                        {
                            if (shape.FormControlType == Excel.XlFormControl.xlButtonControl)
                            {
                                if ((StateHolder.AccessVersion == "2015" && shape.AlternativeText.ToLower() == "button 47") ||   //ok
                                (StateHolder.AccessVersion == "2007" && shape.AlternativeText.ToLower() == "imagem em bruto"))   //ok 2007
                                {
                                    if (shape.OnAction.Contains("activar_todo"))   //ok
                                    {
                                        // Task 8 also requires the sheet tab ColorIndex to equal
                                        // 4, so it depends on the sheet's tab as well as on the
                                        // button's text and macro.
                                        if (worksheet.Tab.ColorIndex == (Excel.XlColorIndex)4)  //ok green
                                        {
                                            d++;
                                            Diagnostics2.FindingRecorder.Record(exerciseId, 8, true);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (shape.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
                            {
                                // Reset for each chart shape, so every chart that qualifies scores
                                // task 9 again.
                                e = 0; //conta os gráficos 
                                try
                                {
                                    Excel.Chart chart = null;
                                    try
                                    {
                                        chart = shape.Chart;
                                    }
                                    catch
                                    {
                                        // When the shape's Chart property throws, the chart is
                                        // fetched through DynamicCallSites.GetChart with the sheet
                                        // and index 1.
                                        chart = DynamicCallSites.GetChart(worksheet, 1);
                                    }
                                    Excel.Series serie1 = (Excel.Series)(chart.SeriesCollection(1));
                                    Excel.Series serie2 = (Excel.Series)(chart.SeriesCollection(2));

                                    // The chart must combine exactly one clustered-column series
                                    // and one line series among its first two, in either order. If
                                    // a chart has fewer than two series, SeriesCollection(2)
                                    // throws, e stays 0 and task 9 is not scored.
                                    if (serie1.ChartType == Excel.XlChartType.xlColumnClustered && serie2.ChartType == Excel.XlChartType.xlLine ||
                                        serie1.ChartType == Excel.XlChartType.xlLine && serie2.ChartType == Excel.XlChartType.xlColumnClustered)   //ok
                                    {
                                        e++;//ok
                                    }
                                }
                                catch
                                { }
                                if (e == 1)
                                {
                                    d++;
                                    Diagnostics2.FindingRecorder.Record(exerciseId, 9, true);
                                }
                            }
                        }
                    }
                    catch
                    { }
                }
            }
            catch
            { }

            try
            {
                // Task 10 reads a sheet whose name depends on the version, with no prefix added.
                // For any other version, worksheet stays on 1-figuraB and the cell checks below
                // read that sheet.
                if (StateHolder.AccessVersion == "2015")
                {
                    worksheet = (Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets["2-figuraA"];
                }
                else if (StateHolder.AccessVersion == "2007")
                {
                    worksheet = (Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets["Apresentação"];
                }
                else if (StateHolder.AccessVersion == "2010")
                {
                    worksheet = (Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets["Apresentação"];
                }
                //*********** Folha2
                e = 0;
                // There are 22 possible matches: rows 6, 7, 8, 9 and 11 in columns C to F, plus
                // the headers in E3 and F3. The first cell that throws, whether empty (null) or
                // holding text where a number is cast, ends the try, so e keeps only the matches
                // counted before it.
                if (worksheet.Cells[6,3].get_Value().ToString() == "Jpeg")
                {
                    e++;
                }
                if (worksheet.Cells[7, 3].get_Value().ToString() == "Gif 87")
                {
                    e++;
                }
                if (worksheet.Cells[8, 3].get_Value().ToString() == "Png")
                {
                    e++;
                }
                if (worksheet.Cells[9, 3].get_Value().ToString() == "Jpeg 2000")
                {
                    e++;
                }
                if (worksheet.Cells[11, 3].get_Value().ToString() == "Photoshop")
                {
                    e++;
                }
                // Numeric cells come back as a boxed double, so the cast works only for numbers. A
                // text value or an empty cell throws here and ends all the remaining checks.
                if ((double)worksheet.Cells[6, 4].get_Value() == 10)
                {
                    e++;
                }
                if ((double)worksheet.Cells[7, 4].get_Value() == 13)
                {
                    e++;
                }
                if ((double)worksheet.Cells[8, 4].get_Value() == 8)
                {
                    e++;
                }
                if ((double)worksheet.Cells[9, 4].get_Value() == 15)
                {
                    e++;
                }
                if ((double)worksheet.Cells[11, 4].get_Value() == 46)
                {
                    e++;
                }
                if (worksheet.Cells[3, 5].get_Value().ToString() == "Images with large areas of flat uniform colour and 256 colours or less"
                     || worksheet.Cells[3, 5].get_Value().ToString() == "Imagens com grandes áreas de cor uniformes chapadas e com no máximo 256 cores")
                {
                    e++;
                }
                if ((double)worksheet.Cells[6, 5].get_Value() == 8)
                {
                    e++;
                }
                if ((double)worksheet.Cells[7, 5].get_Value() == 10)
                {
                    e++;
                }
                if ((double)worksheet.Cells[8, 5].get_Value() == 8)
                {
                    e++;
                }
                if ((double)worksheet.Cells[9, 5].get_Value() == 12)
                {
                    e++;
                }
                if ((double)worksheet.Cells[11, 5].get_Value() == 38)
                {
                    e++;
                }
                if (worksheet.Cells[3, 6].get_Value().ToString() == "Photographic images"     //ok
                    || worksheet.Cells[3, 6].get_Value().ToString() == "Imagens em fotografias")   //ok
                {
                    e++;
                }
                if ((double)worksheet.Cells[6, 6].get_Value() == 15)
                {
                    e++;
                }
                if ((double)worksheet.Cells[7, 6].get_Value() == 15)
                {
                    e++;
                }
                if ((double)worksheet.Cells[8, 6].get_Value() == 11)
                {
                    e++;
                }
                if ((double)worksheet.Cells[9, 6].get_Value() == 20)
                {
                    e++;
                }
                if ((double)worksheet.Cells[11, 6].get_Value() == 61)
                {
                    e++;
                }
            }
            catch
            { }
            // The target depends on the version. "2007" needs all 22 matches, while "2015" needs
            // exactly 15, so 16 or more also fails. Version "2010" has no branch and cannot pass
            // task 10.
            if (StateHolder.AccessVersion == "2007" && e == 22)   //ok 22
            {
                d++;
                Diagnostics2.FindingRecorder.Record(exerciseId, 10, true);
            }
            else
                if (StateHolder.AccessVersion == "2015" && e == 15)   //ok  15
            {
                d++;
                Diagnostics2.FindingRecorder.Record(exerciseId, 10, true);
            }

            // Sheet 3-figuraC with the prefix. This lookup is outside any try, so a missing sheet
            // throws out of the method before the later tasks and before Report.
            worksheet = (Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[sufixo + "3-figuraC"];
            //*********** Folha 3
            try
            {
                range = (Excel.Range)worksheet.Cells[13, 3];
                // Task 11 compares the whole formula of C13 exactly. The accepted forms are CELL
                // "address" on 'figura B'!$J$6, with or without a space after the comma, and CELL
                // "filename" on $J$11 or $J$12.
                if (range.Formula.ToString().Equals(@"=CELL(""address"", 'figura B'!$J$6)") ||
                    range.Formula.ToString().Equals(@"=CELL(""address"",'figura B'!$J$6)") ||
                    range.Formula.ToString().Equals(@"=CELL(""address"",'figura B'!$J$6)") ||
                    range.Formula.ToString().Equals(@"=CELL(""address"",'figura B'!$J$6)") ||
                    range.Formula.ToString().Equals(@"=CELL(""address"",'figura B'!$J$6)") ||
                    range.Formula.ToString().Equals(@"=CELL(""address"",'figura B'!$J$6)") ||
                    range.Formula.ToString().Equals(@"=CELL(""filename"",'figura B'!$J$11)") ||
                    range.Formula.ToString().Equals(@"=CELL(""filename"",'figura B'!$J$12)"))
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(exerciseId, 11, true);
                }
            }
            catch
            { }

            try
            {
                // Task 12 checks only the start of the formula in I25, so any arguments after the
                // first name are accepted.
                range = (Excel.Range)worksheet.Cells[25, 9];
                // The Formula property returns English syntax, so these formulas use comma
                // separators.
                if (range.Formula.ToString().StartsWith("=CONVERT(COMPRESSED_SIZE,"))//ok f1
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(exerciseId, 12, true);
                }
            }
            catch
            { }

            try
            {
                range = (Excel.Range)worksheet.Cells[26, 9];
                // Task 13 does the same for I26, which must start with CONVERT on the other named
                // value.
                if (range.Formula.ToString().StartsWith("=CONVERT(ORIGINAL_SIZE,"))//ok f1
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(exerciseId, 13, true);
                }
            }
            catch
            { }

            try
            {
                range = (Excel.Range)worksheet.Cells[27, 9];
                // Task 14 checks the start of I27, including the spaces around the two names and
                // the closing parenthesis, so a version typed without those spaces does not match.
                if (range.Formula.ToString().StartsWith("=COMPRESSION_UNCOMPRESSED_RATIO( COMPRESSED_SIZE , ORIGINAL_SIZE )"))//ok 02 f1
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(exerciseId, 14, true);
                }
            }
            catch
            { }


            //*************  folha 5
            try
            {
                // Task 15 reads C13 again on the same 3-figuraC sheet, the cell already checked
                // for task 11, despite the heading above.
                range = (Excel.Range)worksheet.Cells[13, 3];
                e = 0; //total
                // Exactly two conditions are required, in either order, for task 15. Each matching
                // condition gives 1 for its formula, plus 2 when the operator is xlLess and 3
                // for the right colour. Two fully matching conditions give 6 + 6 = 12, the only
                // total that passes.
                if (range.FormatConditions.Count == 2)
                {
                    Excel.FormatCondition fc = (Excel.FormatCondition)range.FormatConditions[1];
                    // Parentheses, dollar signs and the leading "=" are removed and the text
                    // upper-cased, so =($PERIMETER<100) becomes PERIMETER<100.
                    if (fc.Formula1.ToString().ToUpper().Replace("(", "").Replace(")", "").Replace("$", "").TrimStart('=') == "PERIMETER<100")   //ok
                    {
                        e++;
                        if (fc.Operator == (int)Excel.XlFormatConditionOperator.xlLess)
                        {
                            e += 2;
                        }
                        if (fc.Interior.Color == 0x0000C0FF)   //ok
                        {
                            e += 3;
                        }
                    }
                    else if (fc.Formula1.ToString().ToUpper().Replace("(", "").Replace(")", "").Replace("$", "").TrimStart('=') == "PERIMETER>300")     //ok
                    {
                        e++;
                        // The PERIMETER>300 branches also award 2 only for xlLess, so a condition
                        // there scores at most 4 without that operator, and the pair cannot reach
                        // 12 unless both conditions use xlLess. Nothing requires the two formulas
                        // to differ: two identical, fully matching PERIMETER<100 conditions also
                        // total 12.
                        if (fc.Operator == (int)Excel.XlFormatConditionOperator.xlLess)
                        {
                            e += 2;
                        }
                        if (fc.Interior.Color == 0x0050B000)     //ok
                        {
                            e += 3;
                        }
                    }

                    // The second condition is tested with the branches in the opposite order.
                    // Because the first condition's branches already accept either formula, the
                    // order of the two rules in the cell does not matter.
                    fc = (Excel.FormatCondition)range.FormatConditions[2];
                    if (fc.Formula1.ToString().ToUpper().Replace("(", "").Replace(")", "").Replace("$", "").TrimStart('=') == "PERIMETER>300")       //ok
                    {
                        e++;
                        if (fc.Operator == (int)Excel.XlFormatConditionOperator.xlLess)
                        {
                            e += 2;
                        }
                        if (fc.Interior.Color == 0x0050B000)       //ok
                        {
                            e += 3;
                        }
                    }
                    else if (fc.Formula1.ToString().ToUpper().Replace("(", "").Replace(")", "").Replace("$", "").TrimStart('=') == "PERIMETER<100")       //ok
                    {
                        e++;
                        if (fc.Operator == (int)Excel.XlFormatConditionOperator.xlLess)
                        {
                            e += 2;
                        }
                        if (fc.Interior.Color == 0x0000C0FF)       //ok
                        {
                            e += 3;
                        }
                    }
                }
                if (e == 12)
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(exerciseId, 15, true);
                }
            }
            catch
            { }

            try
            {
                // Watches[1] is the first watch. Task 16 needs that watch to point at C13, the
                // same cell checked above, and the Watch Window bar to be enabled.
                range = (Excel.Range)ExcelHost.Application2.Watches[1].Source;
                if (range.Row == 13)   //ok
                {
                    if (range.Column == 3)   //ok
                    {
                        // The "Watch Window" command bar is looked up by name. A missing bar
                        // throws, and task 16 is left unscored.
                        if (ExcelHost.Application2.CommandBars["Watch Window"].Enabled == true)   //ok
                        {
                            d++;
                            Diagnostics2.FindingRecorder.Record(exerciseId, 16, true);
                        }
                    }
                }
            }
            catch
            { }

            //*************  folha 7
            worksheet = (Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[sufixo + "7-figuraE"];
            try
            {
                // Task 17 takes the first pivot table and the first shape's chart on the 7-figuraE
                // sheet. The chart must be clustered column or clustered bar, and its pivot layout
                // must point to that pivot table by name, before the checks for each version run.
                Excel.PivotTable piv = (Excel.PivotTable)worksheet.PivotTables(1);
                Excel.Chart chart = worksheet.Shapes.Item(1).Chart;
                if (chart.ChartType == Excel.XlChartType.xlColumnClustered ||
                     chart.ChartType == Excel.XlChartType.xlBarClustered)
                {
                    if (chart.PivotLayout.PivotTable.Name == piv.Name)
                    {
                        if (StateHolder.AccessVersion == "2015")
                        {
                            if (piv.get_ColumnFields().Count == 1)     //ok
                            {
                                if (piv.get_RowFields().Count == 1)     //ok
                                {
                                    if (piv.get_DataFields().Count == 2)  //ok
                                    {
                                        // && binds tighter than ||, so either source name is
                                        // accepted, and both VisualTotals and HasAutoFormat are
                                        // required with each of them.
                                        if (piv.VisualTotals && piv.HasAutoFormat && piv.SourceData.ToString() == "Tabela1"     //ok
                                            || piv.VisualTotals && piv.HasAutoFormat && piv.SourceData.ToString() == "Tabela_Table1")
                                        {
                                            // The first data field's caption must match exactly,
                                            // including the comma, and it differs between the
                                            // "2015" and "2007" branches.
                                            if (piv.get_DataFields().Item(1).Name == "Soma de SIZE, ORIGINAL")    //ok  soma de directamente na legenda
                                            {
                                                d++;
                                                Diagnostics2.FindingRecorder.Record(exerciseId, 17, true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                            if (StateHolder.AccessVersion == "2007")    //ok
                        {
                            if (piv.get_ColumnFields().Count == 1)     //ok
                            {
                                if (piv.get_RowFields().Count == 1)     //ok
                                {
                                    if (piv.get_DataFields().Count == 2 && piv.VisualTotals == true)  //ok
                                    {
                                        if (piv.HasAutoFormat)
                                        {
                                            if (piv.SourceData.ToString() == "Tabela1")   //ok
                                            {
                                                if (piv.get_DataFields().Item(1).Name == "Mínimo de SIZE, ORIGINAL")   //ok  soma de directamente na legenda
                                                {
                                                    d++;
                                                    Diagnostics2.FindingRecorder.Record(exerciseId, 17, true);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }

            try
            {
                // Tasks 18 and 19 both read the first pivot table of this sheet. The pivot-formula
                // test has its own inner try, so its failure still lets the calculated-field test
                // for task 19 run.
                Excel.PivotTable piv = (Excel.PivotTable)worksheet.PivotTables(1);
                if (StateHolder.AccessVersion == "2015")
                {
                    try
                    {
                        // Spaces are removed and the text lower-cased before comparison, so the
                        // formula is accepted with or without its outer parentheses.
                        if (piv.PivotFormulas[1].Formula.ToString().Replace(" ", "").ToLower() == "=((originalsize-compressedsize)/originalsize)" ||   //ok 2015
                            piv.PivotFormulas[1].Formula.ToString().Replace(" ", "").ToLower() == "=(originalsize-compressedsize)/originalsize")   //ok 2015
                        {
                            d++;
                            Diagnostics2.FindingRecorder.Record(exerciseId, 18, true);
                        }
                    }
                    catch
                    { }
                    // The name of the first calculated field is compared after trimming and
                    // lower-casing. Its formula is then compared in standard form with all spaces
                    // removed.
                    if (piv.CalculatedFields()[1].Value.ToLower().Trim() == "compression")   //ok 
                    {
                        if (piv.CalculatedFields()[1].StandardFormula.Replace(" ", "") == "=((ORIGINAL_SIZE-COMPRESSED_SIZE)/ORIGINAL_SIZE)" ||   //tem de ser a standard por causa do português //ok 
                            piv.CalculatedFields()[1].StandardFormula.Replace(" ", "") =="=(ORIGINAL_SIZE-COMPRESSED_SIZE)/ORIGINAL_SIZE")   //ok 
                        {
                            d++;
                            Diagnostics2.FindingRecorder.Record(exerciseId, 19, true);
                        }
                    }
                }
                else
                    if (StateHolder.AccessVersion == "2007")
                {
                    try
                    {
                        // The "2007" branch expects pivot formula names that differ from those in
                        // the "2015" branch, still compared without spaces and in lower case.
                        if (piv.PivotFormulas[1].Formula.ToString().Replace(" ", "").ToLower() == "=((tamanhodiferença-tamanhocompresso)/tamanhodiferença)" ||   //ok 2007
                            piv.PivotFormulas[1].Formula.ToString().Replace(" ", "").ToLower() == "=(tamanhodiferença-tamanhocompresso)/tamanhodiferença")   //ok 2007
                        {
                            d++;
                            Diagnostics2.FindingRecorder.Record(exerciseId, 18, true);
                        }
                    }
                    catch
                    { }
                    if (piv.CalculatedFields()[1].Value.ToLower().Trim() == "compressão")   //ok 
                    {
                        // The calculated field name differs from "2015", but the standard formula
                        // expected is the same.
                        if (piv.CalculatedFields()[1].StandardFormula.Replace(" ", "") == "=((ORIGINAL_SIZE-COMPRESSED_SIZE)/ORIGINAL_SIZE)" ||   //tem de ser a standard por causa do português //ok 
                            piv.CalculatedFields()[1].StandardFormula.Replace(" ", "") == "=(ORIGINAL_SIZE-COMPRESSED_SIZE)/ORIGINAL_SIZE")   //ok 
                        {
                            d++;
                            Diagnostics2.FindingRecorder.Record(exerciseId, 19, true);
                        }
                    }
                }
            }
            catch
            { }

            try
            {
                // Task 20 reads the first shape's chart and its first series. If either throws,
                // the outer catch also skips the template delete below.
                Excel.Chart chart = worksheet.Shapes.Item(1).Chart;
                Excel.Series serie = (Excel.Series)worksheet.Shapes.Item(1).Chart.SeriesCollection(1);
                try
                {
                    if (StateHolder.AccessVersion == "2015")
                    {
                        // The chart style is compared as text with a number that depends on the
                        // version, and the first series must have exactly one trendline.
                        if (chart.ChartStyle.ToString() == "26" && serie.Trendlines().Count == 1)  //ok bestfit
                        {
                            d++;
                            Diagnostics2.FindingRecorder.Record(exerciseId, 20, true);
                        }
                    }
                    else
                        if (StateHolder.AccessVersion == "2007")
                    {
                        if (chart.ChartStyle.ToString() == "60" && serie.Trendlines().Count == 1)    //ok bestfit
                        {
                            d++;
                            Diagnostics2.FindingRecorder.Record(exerciseId, 20, true);
                        }
                    }
                }
                catch
                { }
                // Removes a chart template file from Excel's templates folder. File.Delete does
                // not throw when the file is absent, and it runs whether or not task 20 passed.
                System.IO.File.Delete(ExcelHost.Application2.TemplatesPath + "\\TESTE11001.crtx");
            }
            catch
            { }


            // Back to the first sheet for tasks 21 to 24. This lookup is outside any try, so a
            // missing sheet ends the method with an exception.
            worksheet = (Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[sufixo + "1-figuraA"];

            try
            {

                //********* Folha 1
                encontrou = false;
                // Task 21 checks row 25, columns B to P (i from 2 to 16). Each cell's displayed
                // text must equal 2^i; for example column D (i = 4) must show "16" and column P
                // must show "65536". Since Text is the displayed value, a number format or a
                // column too narrow to show it fails the check.
                for (int i = 2; i <= 16; i++)
                {
                    range = (Excel.Range)worksheet.Cells[25, i];
                    if (range.Text.ToString() != Math.Pow(2, i).ToString())
                    {
                        encontrou = true;
                        break;
                    }
                }
                if (encontrou == false)
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(exerciseId, 21, true);
                }
            }
            catch
            { }

            try
            {
                encontrou = false;
                // Task 22 passes only when none of the cells in row 25, columns A through AJ (1 to
                // 36), has any conditional format.
                for (int i = 1; i <= 36; i++)
                {
                    range = (Excel.Range)worksheet.Cells[25, i];
                    if (range.FormatConditions.Count > 0)
                    {
                        encontrou = true;
                        break;
                    }
                }
                if (encontrou == false)
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(exerciseId, 22, true);
                }
            }
            catch
            { }
            //********* Folha 2

            try
            {
                // Task 23 reads E3 to E5 on the same first sheet. The CONVERT arguments must
                // reference the same row on 'figura C' as the cell being checked.
                e = 0;
                for (int i = 3; i <= 5; i++)
                {
                    range = (Excel.Range)worksheet.Cells[i, 5];
                    // For i = 3 the expected start is =CONVERT('figura C'!$C$3,'figura
                    // C'!$M$3,'figura C'!$J$3). e keeps whatever it had reached if a cell throws,
                    // and all three rows must match.
                    if (range.Formula.ToString().StartsWith(@"=CONVERT('figura C'!$C$" + i.ToString() + @",'figura C'!$M$" + i.ToString() + @",'figura C'!$J$" + i.ToString() + @")"))  //OK pode ser convert 
                    {
                        e++; //os três conversão dos três valores na linha
                    }
                }
            }
            catch
            { }
            // The test sits outside the try, so it also sees a partial count when a cell threw
            // partway through.
            if (e == 3)
            {
                d++;  //os três conversão dos três valores na linha
                Diagnostics2.FindingRecorder.Record(exerciseId, 23, true);
            }

            try
            {
                range = (Excel.Range)worksheet.Cells[18, 4];
                // Task 24 reads D18, the same cell counted for task 25, and its formula must begin
                // with a CELL "author" call on 3-figuraC!C14.
                if (range.Formula.ToString().StartsWith(@"=CELL(""author"",3-figuraC!C14)"))  //ok
                {
                    d++;
                    Diagnostics2.FindingRecorder.Record(exerciseId, 24, true);
                }
            }
            catch
            { }

            try
            {
                // With XmlResolver set to null, the document does not fetch external DTDs or
                // entities while loading. FullName is read before Close, because after closing the
                // workbook object can no longer be queried.
                System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
                xdoc.XmlResolver = null;
                ExcelHost.ActiveWorkbook.Save();
                String path = ExcelHost.ActiveWorkbook.FullName;
                ExcelHost.ActiveWorkbook.Close(false);
                ExcelHost.Application2.Quit();

                // The one-second pause comes between quitting Excel and reading the file it saved.
                System.Threading.Thread.Sleep(1000);
                MemoryCleaner.Refresh();

                try
                {
                    // When extraction succeeds, the first chartsheet part is read from the
                    // xl\chartsheets folder of the Office Open XML package layout. A workbook
                    // without that part makes ReadAllText throw, and task 3 is not scored.
                    if (DynamicCallSites.ExtractPackage(path, pasta) == true)
                    {
                        xdoc.LoadXml(System.IO.File.ReadAllText(pasta + @"\xl\chartsheets\sheet1.xml"));
                        try
                        {
                            // Task 3 passes when no c:f element carries an fmtid attribute
                            // containing the given identifier. With no c:f elements at all it
                            // passes, while an element that lacks fmtid throws on Value and the
                            // catch leaves the task unscored.
                            System.Xml.XmlNodeList elemList = xdoc.GetElementsByTagName("c:f");
                            encontrou = false;
                            for (int i = 0; i < elemList.Count; i++)
                            {
                                if (elemList[i].Attributes["fmtid"].Value.Contains("{03003E25-687B-4CDA-96A7-57B1CBF80B3F}"))   //ok
                                {
                                    encontrou = true;
                                    break;
                                }
                            }
                            if (encontrou == false)
                            {
                                d++;
                                Diagnostics2.FindingRecorder.Record(exerciseId, 3, true);
                            }
                        }
                        catch
                        { }
                    }
                }
                catch
                { }
            }
            catch
            { }//ok

            // Besides d, Report receives d^4 + 10d^3 + 2d^2 + d written as a string. For example d
            // = 2 gives 16 + 80 + 4 + 2 + 4, which is 106.
            if (ResultReporter.Report(exerciseId, d,
                (d * d + d + d * d * d * d + d * d * 10 * d + d * d).ToString().Trim()) == true)
            {
                // When Report returns true, the value returned is the stored Score at
                // StateHolder.ResultIndex, which replaces the local count.
                d = DynamicBinder.Entries[StateHolder.ResultIndex].Score;
                return d;
            }
            return d;
        }
    }
}
