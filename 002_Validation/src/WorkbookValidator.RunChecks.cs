/*
 * Runs a fixed series of checks on the active Excel workbook for one task and returns a count of
 * the checks that fired. A settings table keyed by StateHolder.AccessVersion supplies the text and
 * language values for each mode. The method first resets an output folder under ApplicationData
 * and makes sure an active workbook is available. It then checks, in order: the spelling language,
 * a style, sheets 1, 2 and 3, a sheet found by name, sheet 7, an open window and the COM add-ins.
 * Each check that fires adds one to the counter and calls Diagnostics2.FindingRecorder.Record with
 * its own number, and ResultReporter.Report receives the total at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Validation
{
    /// <summary>
    /// Выполняет проверку формы файла
    /// </summary>
    partial class WorkbookValidator
    {
        /// <summary>
        /// Проверка формы
        /// </summary>
        public static int RunChecks(int taskIndex)
        {
            // Running total of fired checks, returned at the end unless ResultReporter.Report
            // returns true.
            int Замечаний = 0; //Количество замечаний
            string Версия_Excel = "";
            Microsoft.Office.Interop.Excel.Worksheet Лист;
            // Reused by several check groups and reset before each one. In most groups true means
            // the expected state was not found, so the finding is recorded only while it stays
            // false.
            bool Флаг = false; //Доп переменная для переключений между ветками, чтобы не писать общий return в функции
            Microsoft.Office.Interop.Excel.Range Ячейка = null;
            // Keyed by StateHolder.AccessVersion. Per mode: [0] workbook file suffix, [1] spelling language
            // id, [2] expected comment ending, [3] list range prefix, [4] label alternative text,
            // [5] dialog window title. An unknown mode throws KeyNotFoundException at line 31,
            // before any check runs.
            System.Collections.Generic.Dictionary<string, object[]> Настройки = new System.Collections.Generic.Dictionary<string, object[]>();
            // The second entry is a boxed int, so the reads below unbox it with an (int) cast; the
            // other five entries are read through ToString().
            Настройки.Add(StringTable.Decode(1986), new object[] { StringTable.Decode(260444), 2057, StringTable.Decode(377140), StringTable.Decode(371772), StringTable.Decode(323613), StringTable.Decode(377163) });
            Настройки.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(367823), 3081, StringTable.Decode(377232), StringTable.Decode(371783), StringTable.Decode(323630), StringTable.Decode(377241) });
            Настройки.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(367775), 3081, StringTable.Decode(377314), StringTable.Decode(373399), StringTable.Decode(323641), StringTable.Decode(377323) });

            // The file suffix is needed only if the active workbook has to be reopened from disk
            // below.
            Версия_Excel = Настройки[StateHolder.AccessVersion][0].ToString();

            // The decoded text is appended directly, so it must carry its own path separator.
            string Выходная_папка = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            Выходная_папка += StringTable.Decode(339851);
            // PrepareFolder runs before the folder is deleted and recreated. Both of the following
            // steps swallow errors, so after them the folder may still hold old content or may not
            // exist.
            MaintenanceRunner.PrepareFolder(Выходная_папка);
            try
            {
                System.IO.Directory.Delete(Выходная_папка, true);
            }
            catch { }
            try
            {
                System.IO.Directory.CreateDirectory(Выходная_папка);
            }
            catch { }

            // Saving is also used as a probe: if it throws, the active workbook is replaced by the
            // first open workbook (the Workbooks collection is 1-based). If that also fails, the
            // workbook is opened from BasePath2 plus the mode's file suffix.
            try
            {
                ExcelHost.ActiveWorkbook.Save();
            }
            catch
            {
                try
                {
                    Microsoft.Office.Interop.Excel.Workbooks Открытые_книги = null;
                    GetOpenWorkbooks(ref Открытые_книги);
                    ExcelHost.ActiveWorkbook = Открытые_книги[1];
                }
                catch
                {
                    OpenWorkbook(ref ExcelHost.ActiveWorkbook, StateHolder.BasePath2 + StringTable.Decode(80699) + Версия_Excel);
                }
            }
            //++Проверка языка
            try
            {
                // Fires when Excel's current dictionary language equals the mode's language id.
                // After the comparison the language is always set back to
                // ExcelHost.OriginalDictLang, but this is skipped if reading the option throws.
                if (ExcelHost.Application2.SpellingOptions.DictLang == (int)Настройки[StateHolder.AccessVersion][1])
                {
                    
                        Замечаний += 1;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 1, true);
                    
                }
                ExcelHost.Application2.SpellingOptions.DictLang = ExcelHost.OriginalDictLang;
            }
            catch { }
            //--Проверка языка
            //++Проверка наличия стилей
            try
            {
                // Indexing Styles by a name that does not exist throws, so finding 2 is recorded
                // in the catch, that is, when the named style is missing.
                var unused = ExcelHost.ActiveWorkbook.Styles[StringTable.Decode(92486)];
            }
            catch
            {
                Замечаний += 1;
                Diagnostics2.FindingRecorder.Record(taskIndex, 2, true);
            }
            //--Проверка наличия стилей
            //++Заголовок
            Лист = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[1];
            Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[10, 10];
            // Compares the formula text of the cell at row 10, column 10 with a fixed decoded
            // string.
            if (Ячейка.Formula.ToString() == StringTable.Decode(377388))
            {
                
                Замечаний += 1;
                Diagnostics2.FindingRecorder.Record(taskIndex, 3, true);
            }
            Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[2, 9];
            // For a single cell, Interior.Color is read as a double. Finding 4 is recorded only if
            // all three cells differ from their expected colours; a match on any one of them stops
            // the chain.
            if ((double)Ячейка.Interior.Color != 4210752)
            {
                Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[11, 9];
                if ((double)Ячейка.Interior.Color != 7566195)
                {
                    Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[11, 10];
                    if ((double)Ячейка.Interior.Color != 7566195)
                    {
                        Diagnostics2.FindingRecorder.Record(taskIndex, 4, true);
                        Замечаний += 1;
                    } 
                }
            }

            //--Заголовок
            //++Проверка условного форматирования
            Флаг = false;
            // Scans column 10, rows 2 to 10. A cell passes if its first format condition is a data
            // bar that has a gradient fill or bar colour index 42. A cell with no conditions, or
            // whose first condition is not a Databar, throws on Item(1) or on the cast and so
            // counts as failing. Example: if row 5 has no condition, the catch sets the flag and
            // finding 5 cannot be recorded.
            for (int i = 2; i <= 10; i++)
            {
                Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[i, 10];
                try
                {
                    Microsoft.Office.Interop.Excel.Databar FormatCondition = (Microsoft.Office.Interop.Excel.Databar)Ячейка.FormatConditions.Item(1);
                    if (FormatCondition.BarFillType != Microsoft.Office.Interop.Excel.XlDataBarFillType.xlDataBarFillGradient && ((Microsoft.Office.Interop.Excel.FormatColor)FormatCondition.BarColor).ColorIndex != (Microsoft.Office.Interop.Excel.XlColorIndex)42)
                    {
                        Флаг = true;
                        break;
                    }

                }
                catch
                {
                    Флаг = true;
                    break;
                }
            }
            // Row 11 in the same column must not carry a gradient data bar. If it does, the flag
            // is set; a missing or non-databar condition there is ignored.
            Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[11, 10];
            try
            {
                var FormatCondition = (Microsoft.Office.Interop.Excel.Databar)Ячейка.FormatConditions.Item(1);
                if (FormatCondition.BarFillType == Microsoft.Office.Interop.Excel.XlDataBarFillType.xlDataBarFillGradient)
                {
                    Флаг = true;
                }
            }
            catch
            {
            }
            if (!Флаг)
            {
                
                Замечаний += 1;
                Diagnostics2.FindingRecorder.Record(taskIndex, 5, true);
            }
            Флаг = false;
            // Finding 6 is recorded only when none of rows 2 to 10 in column 8 has a format
            // condition and no read throws; one conditioned cell is enough to suppress it.
            for (int i = 2; i <= 10; i++)
            {
                Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[i, 8];
                try
                {
                    if (Ячейка.FormatConditions.Count > 0)
                    {
                        Флаг = true;
                        break;
                    }
                }
                catch
                {
                    Флаг = true;
                    break;
                }
            }
            if (!Флаг)
            {
                
                Замечаний += 1;
                Diagnostics2.FindingRecorder.Record(taskIndex, 6, true);
            }

            try
            {
                Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[11, 9];
                if (Ячейка.Comment != null)
                {
                    // The comment text is lower-cased and trimmed before the comparison, so case
                    // and surrounding spaces do not matter, but the mode's ending must itself be
                    // lower-case to match.
                    if (Ячейка.Comment.Text(Type.Missing, Type.Missing, Type.Missing).ToLower().Trim().EndsWith(Настройки[StateHolder.AccessVersion][2].ToString()))
                    {
                        
                        Замечаний += 1;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                    }
                }
            }
            catch { }

            //--Проверка условного форматирования
            //++Проверка форма второй лист
            Лист = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[2];
            // Sheet 2 is activated before its cells and shapes are read.
            Лист.Activate();
            Флаг = false;
            // Checks a 5 by 3 block, rows 17 to 21 and columns 23 to 25. The inner break leaves
            // only the inner loop, so the outer loop checks the flag again. An error on one cell
            // skips only that cell.
            for (int i = 17; i <= 21; i++)
            {
                for (int j = 23; j <= 25; j++)
                {
                    try
                    {
                        var aCells = Лист.Cells[i, j];
                        if (((Microsoft.Office.Interop.Excel.Range)aCells).FormatConditions.Count > 0)
                        {
                            Флаг = true;
                            break;
                        }
                    }
                    catch { }
                }

                if (Флаг) break;
            }
            if (!Флаг)
            {
              
                Замечаний += 1;
                Diagnostics2.FindingRecorder.Record(taskIndex, 8, true);
            }
            // Each shape has its own try. A shape that is not a form control throws on
            // FormControlType and is skipped. Every matching control adds one, so two matching
            // drop-downs count twice.
            foreach (Microsoft.Office.Interop.Excel.Shape aShapes in Лист.Shapes)
            {

                try
                {
                    switch (aShapes.FormControlType)
                    {
                        case Microsoft.Office.Interop.Excel.XlFormControl.xlDropDown:
                            // The decoded substring is removed from LinkedCell and ListFillRange
                            // before comparing. The expected fill range is the mode's list prefix
                            // followed by a fixed suffix.
                            if (((Microsoft.Office.Interop.Excel.Shape)aShapes).ControlFormat.LinkedCell.Replace(StringTable.Decode(92920), "") == StringTable.Decode(377409))
                            {
                                if (((Microsoft.Office.Interop.Excel.Shape)aShapes).ControlFormat.ListFillRange.Replace(StringTable.Decode(92920), "") == Настройки[StateHolder.AccessVersion][3].ToString() + StringTable.Decode(377414))
                                {
                                    Замечаний += 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 9, true);
                                }
                            }


                            break;
                        case Microsoft.Office.Interop.Excel.XlFormControl.xlScrollBar:
                            if (((Microsoft.Office.Interop.Excel.Shape)aShapes).ControlFormat.LinkedCell.Replace(StringTable.Decode(92920), "") == StringTable.Decode(377431))
                            {
                                // A scroll bar fires only if it is linked to the expected cell and
                                // has a minimum of exactly 1 and a maximum of exactly 30.
                                if (((Microsoft.Office.Interop.Excel.Shape)aShapes).ControlFormat.Min == 1)
                                {
                                    if (((Microsoft.Office.Interop.Excel.Shape)aShapes).ControlFormat.Max == 30)
                                    {
                                        Замечаний += 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 10, true);
                                    }
                                }
                            }

                            break;
                        case Microsoft.Office.Interop.Excel.XlFormControl.xlSpinner:
                            if (((Microsoft.Office.Interop.Excel.Shape)aShapes).ControlFormat.LinkedCell.Replace(StringTable.Decode(92920), "") == StringTable.Decode(365989))
                            {
                                // A spinner needs all three values at once: minimum 0, maximum 12
                                // and step (SmallChange) 3.
                                if (((Microsoft.Office.Interop.Excel.Shape)aShapes).ControlFormat.Min == 0 && ((Microsoft.Office.Interop.Excel.Shape)aShapes).ControlFormat.Max == 12)
                                {
                                    if (((Microsoft.Office.Interop.Excel.Shape)aShapes).ControlFormat.SmallChange == 3)
                                    {
                                        Замечаний += 1;
                                        Diagnostics2.FindingRecorder.Record(taskIndex, 11, true);
                                    }
                                }
                            }

                            break;
                        case Microsoft.Office.Interop.Excel.XlFormControl.xlLabel:
                            // A label fires only if it has no visible text and its lower-cased
                            // alternative text equals the mode's label text.
                            if (((Microsoft.Office.Interop.Excel.Shape)aShapes).TextFrame2.HasText == Microsoft.Office.Core.MsoTriState.msoFalse)
                            {
                                if (((Microsoft.Office.Interop.Excel.Shape)aShapes).AlternativeText.ToLower() == Настройки[StateHolder.AccessVersion][4].ToString())
                                {
                                    Замечаний += 1;
                                    Diagnostics2.FindingRecorder.Record(taskIndex, 12, true);
                                }
                            }
                            break;

                    }
                }
                catch { }
            }

            //--Проверка форма второй лист

            //++Проверка расчётного листа
            Лист = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[3];
            // Sheet 3 formula checks, again outside try. Each of rows 19, 20 and 21 in column 2 is
            // tested for its own formula prefix after the decoded substring is removed.
            Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[19, 2];
            if (Ячейка.Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338243)))
            {
                Замечаний += 1;
                Diagnostics2.FindingRecorder.Record(taskIndex, 13, true);
            }
            Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[20, 2];
            if (Ячейка.Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338288)))
            {
                Замечаний += 1;
                Diagnostics2.FindingRecorder.Record(taskIndex, 14, true);
            }
            Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[21, 2];
            if (Ячейка.Formula.ToString().Replace(StringTable.Decode(92920), "").StartsWith(StringTable.Decode(338780)))
            {
                Замечаний += 1;
                Diagnostics2.FindingRecorder.Record(taskIndex, 15, true);
            }

            Флаг = false;
            // Column 9, rows 2 to 15. Each formula must equal one of eight accepted forms built
            // around the row number. For i = 2 each form is decoded pieces with "2" between them.
            // A row that matches none sets the flag and stops the loop. A row that throws is
            // skipped without setting the flag.
            for (int i = 2; i <= 15; i++)
            {
                try
                {
                    Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[i, 9];
                    if (!Ячейка.Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(377436) + i.ToString() + StringTable.Decode(377447) + i.ToString() + StringTable.Decode(377456) + i.ToString() + StringTable.Decode(377461) + i.ToString() + StringTable.Decode(377466) + i.ToString() + StringTable.Decode(16030)))
                    {
                        if (!Ячейка.Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(377436) + i.ToString() + StringTable.Decode(377471) + i.ToString() + StringTable.Decode(377466) + i.ToString() + StringTable.Decode(377461) + i.ToString() + StringTable.Decode(377456) + i.ToString() + StringTable.Decode(16030)))
                        {
                            if (!Ячейка.Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(377436) + i.ToString() + StringTable.Decode(377482) + i.ToString() + StringTable.Decode(377491) + i.ToString() + StringTable.Decode(377496) + i.ToString() + StringTable.Decode(377501) + i.ToString() + StringTable.Decode(16030)))
                            {

                                if (!Ячейка.Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(377436) + i.ToString() + StringTable.Decode(377506) + i.ToString() + StringTable.Decode(377501) + i.ToString() + StringTable.Decode(377496) + i.ToString() + StringTable.Decode(377491) + i.ToString() + StringTable.Decode(16030)))
                                {
                                    if (!Ячейка.Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(377436) + i.ToString() + StringTable.Decode(377517) + i.ToString() + StringTable.Decode(377534) + i.ToString() + StringTable.Decode(377539) + i.ToString() + StringTable.Decode(377466) + i.ToString() + StringTable.Decode(16030)))
                                    {
                                        if (!Ячейка.Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(377436) + i.ToString() + StringTable.Decode(377471) + i.ToString() + StringTable.Decode(377466) + i.ToString() + StringTable.Decode(377546) + i.ToString() + StringTable.Decode(377534) + i.ToString() + StringTable.Decode(78290)))
                                        {
                                            if (!Ячейка.Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(377436) + i.ToString() + StringTable.Decode(377517) + i.ToString() + StringTable.Decode(377534) + i.ToString() + StringTable.Decode(377559) + i.ToString() + StringTable.Decode(377501) + i.ToString() + StringTable.Decode(16030)))
                                            {
                                                if (!Ячейка.Formula.ToString().Replace(StringTable.Decode(92920), "").Equals(StringTable.Decode(377436) + i.ToString() + StringTable.Decode(377506) + i.ToString() + StringTable.Decode(377501) + i.ToString() + StringTable.Decode(377546) + i.ToString() + StringTable.Decode(377534) + i.ToString() + StringTable.Decode(78290)))
                                                {
                                                    Флаг = true;
                                                    break;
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

            // Finding 16 is recorded when no row failed all eight comparisons, which includes rows
            // whose read threw.
            if (!Флаг)
            {
              
                Замечаний += 1;
                Diagnostics2.FindingRecorder.Record(taskIndex, 16, true);
            }

            Флаг = false;
            // Same range, column 9 rows 2 to 15. A row passes only if its first format condition's
            // Formula1, with the decoded text removed and upper-cased, matches and the condition's
            // interior colour index is 14. A row with no condition, or with a different first
            // condition, sets the flag.
            for (int i = 2; i <= 15; i++)
            {
                try
                {
                    Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[i, 9];
                    if (Ячейка.FormatConditions.Count > 0)
                    {
                        var FormatCondition = (Microsoft.Office.Interop.Excel.FormatCondition)Ячейка.FormatConditions.Item(1);
                        if (FormatCondition.Formula1.ToString().Replace(StringTable.Decode(20656), "").ToUpper() == StringTable.Decode(377566) && (int)FormatCondition.Interior.ColorIndex == 14)
                        {
                            continue;
                        }

                        Флаг = true;
                        break;
                    }
                    else
                    {
                        Флаг = true;
                        break;
                    }
                }
                catch { }
            }

            if (!Флаг)
            {
               
                Замечаний += 1;
                Diagnostics2.FindingRecorder.Record(taskIndex, 17, true);
            }
            Флаг = false;

            try
            {
                // Compares B2 to B6 as strings with row 24, columns 6 to 10 (column 4 + i: i = 2
                // gives column 6, i = 6 gives column 10). An empty cell makes Value null, the
                // ToString call throws, and the catch skips finding 18.
                for (int i = 2; i <= 6; i++)
                {
                    Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[i, 2];

                    if (Ячейка.Value.ToString() != ((Microsoft.Office.Interop.Excel.Range)Лист.Cells[24, 4 + i]).Value.ToString())
                    {
                        Флаг = true;
                        break;
                    }
                }
                if (!Флаг)
                {
                  
                    Замечаний += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 18, true);
                }

            }
            catch { }
            //++Расчёт календаря
            try
            {
                Ячейка = (Microsoft.Office.Interop.Excel.Range)Лист.Cells[29, 3];
                // The decoded character replacement runs before StartsWith, so the match works on
                // the converted text of the cell at row 29, column 3.
                if (Ячейка.Value.ToString().Replace(StringTable.Decode(33192), StringTable.Decode(1005)).StartsWith(StringTable.Decode(377613)))
                {
                 
                    Замечаний += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 19, true);
                }
            }
            catch { }
            //--Расчёт календаря
            //--Проверка расчётного листа

            //++Удаление скрытого листа Excel
            Лист = (Microsoft.Office.Interop.Excel.Worksheet)
                ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(369604)];
            try
            {
                // Finding 20 is recorded when the file is missing from Excel's templates path. The
                // file is then deleted in every case; File.Delete does not throw for a file that
                // does not exist.
                if (!System.IO.File.Exists(ExcelHost.Application2.TemplatesPath + StringTable.Decode(340053)))
                {
                    Замечаний += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 20, true);
                }
                System.IO
                    .File.Delete(ExcelHost.Application2.TemplatesPath + StringTable.Decode(340053));
            }
            catch { }
            //--Удаление скрытого Excel листа
            //++Источник данных диаграммы сводная таблица     
            try
            {
                Microsoft.Office.Interop.Excel.PivotTable SourceDiag;
                // Uses the sheet's first pivot table and the chart of its first shape. Fires when
                // the first series formula equals a fixed string and the pivot table has no active
                // filters.
                SourceDiag = (Microsoft.Office.Interop.Excel.PivotTable)Лист.PivotTables(1);
                if (((Microsoft.Office.Interop.Excel.Series)((Microsoft.Office.Interop.Excel.Chart)Лист.Shapes.Item(1).Chart).SeriesCollection(1)).Formula.ToString() == StringTable.Decode(377630))
                {
                    if (SourceDiag.ActiveFilters.Count == 0)
                    {
                        Замечаний += 1;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 21, true);
                    }
                }
            }
            catch { }

            //--Источник данных диаграммы сводная таблица

            //++Размещение легенды диаграммы справа
            try
            {
                Microsoft.Office.Interop.Excel.PivotTable SourceDiag;
                SourceDiag = (Microsoft.Office.Interop.Excel.PivotTable)Лист.PivotTables(1);
                // Fires for a clustered column chart whose pivot layout refers to the same pivot
                // table, compared by name, and whose legend has exactly 6 entries.
                Microsoft.Office.Interop.Excel.Chart Диаграмма = Лист.Shapes.Item(1).Chart;
                if (Диаграмма.ChartType == Microsoft.Office.Interop.Excel.XlChartType.xlColumnClustered)
                {
                    if (Диаграмма.PivotLayout.PivotTable.Name == SourceDiag.Name)
                    {
                        if (((Microsoft.Office.Interop.Excel.LegendEntries)Диаграмма.Legend.LegendEntries(Type.Missing)).Count == 6)
                        {
                            Замечаний += 1;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 22, true);
                        }
                    }
                }
            }
            catch { }

            //--Размещение легенды диаграммы справа
            //++Консолидация данных
            Лист = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[7];
            Флаг = false;
            try
            {
                var ConsolidationSources = (Array)Лист.ConsolidationSources;
                var ConsolidationOptions = (Array)Лист.ConsolidationOptions;
                if ((int)Лист.ConsolidationFunction == -4106 || (int)Лист.ConsolidationFunction == -4136)
                {
                    for (int i = 1; i <= 3; i++)
                    {
                        if (!(bool)ConsolidationOptions.GetValue(i))
                        {
                            if (ConsolidationSources.GetValue(i).ToString().Contains(StringTable.Decode(377757)))
                            {
                                continue;
                            }
                            else
                            {
                                Флаг = true;
                            }
                        }
                        else
                        {
                            Флаг = true;
                        }
                    }
                    if (!Флаг)
                    {
                        // Runs for i = 2, 4, …, 42 (21 rows). It reads column 8 of row i from
                        // three named sheets and compares their maximum with column 1 and their
                        // average with column 2 on sheet 7, one row higher. Example: values 10, 12
                        // and 14 in H2 give max 14 and average 12, so A1 must be within 0.1 of 14
                        // and B1 within 0.5 of 12.
                        for (int i = 2; i < 43; i += 2)
                        {
                            List<double> ДанныеПоМесяцу = new List<double>();
                            Ячейка = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(369604)]).Cells[i, 8];
                            // double.Parse uses the current culture, and a value that cannot be
                            // parsed throws into the outer catch. That sets the flag, so finding
                            // 23 is not recorded.
                            ДанныеПоМесяцу.Add(double.Parse(Ячейка.Value.ToString()));
                            Ячейка = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(369613)]).Cells[i, 8];
                            ДанныеПоМесяцу.Add(double.Parse(Ячейка.Value.ToString()));

                            Ячейка = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[StringTable.Decode(377780)]).Cells[i, 8];
                            ДанныеПоМесяцу.Add(double.Parse(Ячейка.Value.ToString()));
                            //Смотрим не отличаются ли данные
                            if (Math.Abs(ДанныеПоМесяцу.Max() - double.Parse(((Microsoft.Office.Interop.Excel.Range)Лист.Cells[i - 1, 1]).Value.ToString())) > 0.1)
                            {
                                Флаг = true;
                            }
                            if (Math.Abs(ДанныеПоМесяцу.Average() - double.Parse(((Microsoft.Office.Interop.Excel.Range)Лист.Cells[i - 1, 2]).Value.ToString())) > 0.5)
                            {
                                Флаг = true;
                            }
                        }
                    }

                }
                else
                {
                    Флаг = true;
                }
            }
            catch
            {
                Флаг = true;
            }

            if (!Флаг)
            {
               
                Замечаний += 1;
                Diagnostics2.FindingRecorder.Record(taskIndex, 23, true);
            }
            //-Консолидация данных
            //++Условное форматирование данных
            try
            {
                int i;
                // Looks for a window by the mode's dialog title, with two LocateWindow lookups as
                // fallbacks. The first fallback's return value is ignored and
                // StateHolder.FoundWindowHandle is read instead. The second fallback uses the
                // return value directly.
                i = NativeMethods.FindWindow(null, Настройки[StateHolder.AccessVersion][5].ToString());

                if (i == 0)
                {
                    LayoutManager.LocateWindow(StringTable.Decode(341579));
                    i = StateHolder.FoundWindowHandle;
                }
                if (i == 0)
                {
                    i = LayoutManager.LocateWindow(StringTable.Decode(341600));
                }
                if (i > 0)
                {
                    Замечаний += 1;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 25, true);
                    // Once the finding is recorded, message 16 with zero parameters is sent to the
                    // found window, and the result is discarded. Finding 25 is recorded here,
                    // before finding 24 below.
                    int unused1 = NativeMethods.SendMessage(i, 16, 0, 0);
                }
            }
            catch { }
            //--Условное форматирование данных
            //++Отключение PowerPivot
            foreach (Microsoft.Office.Core.COMAddIn aAddIns in ExcelHost.Application2.COMAddIns)
            {

                try
                {
                    if (((Microsoft.Office.Core.COMAddIn)aAddIns).Description.ToLower().Contains(StringTable.Decode(341535)))
                    {
                        if (((Microsoft.Office.Core.COMAddIn)aAddIns).Connect == true)
                        {
                            Замечаний += 1;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 24, true);
                            ((Microsoft.Office.Core.COMAddIn)aAddIns).Connect = false;
                            break;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                catch { }

            }
            //--Отключение PowerPivot

            if (ResultReporter.Report(taskIndex, Замечаний, (Замечаний * Замечаний * Замечаний * Замечаний + Замечаний * Замечаний * Замечаний * Замечаний + Замечаний * Замечаний * Замечаний * Замечаний + Замечаний * Замечаний * Замечаний * Замечаний).ToString().Trim()))
            {
                // When Report returns true, the value returned is the ResultCount stored at
                // StateHolder.ResultIndex in DynamicBinder.Entries, not the local counter.
                Замечаний = DynamicBinder.Entries[StateHolder.ResultIndex].ResultCount;
                return Замечаний;
            }


            return Замечаний;
        }
    }
}
