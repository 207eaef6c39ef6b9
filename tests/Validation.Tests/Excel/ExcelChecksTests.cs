using System;
using System.IO;
using Microsoft.Office.Interop.Excel;
using Xunit;
using ExcelApp = Microsoft.Office.Interop.Excel.ApplicationClass;

namespace Validation.Tests
{
    // Each test fills a workbook in the Excel stand-in, runs an entry through ExcelHost.Run and reads
    // what was recorded on the entry being graded.
    public class ExcelChecksTests
    {
        private static string Decoded(int id) { return StringTable.Decode(id); }

        private static Workbook NewWorkbook(int accessVersion = 1986)
        {
            ExcelApp app = new ExcelApp();
            ExcelHost.Application2 = app;
            StateHolder.ResultIndex = 0;
            StateHolder.AccessVersion = Decoded(accessVersion);
            StateHolder.ChartType = 0;
            Workbook book = app.Workbooks.Add();
            ExcelHost.ActiveWorkbook = book;
            return book;
        }

        // A temp folder named by the id, set as the database path the checks open their files from.
        private static string DatabaseFolder(int id)
        {
            string folder = Path.Combine(Path.GetTempPath(), Decoded(id)) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            StateHolder.DatabasePath = folder;
            return folder;
        }

        private static Worksheet Sheet(Workbook book, int index)
        {
            return (Worksheet)book.Worksheets[index];
        }

        // Runs the entry on a fresh entry and returns it; returned is what Run gave back.
        private static DynamicBinder.Answer Run(int entryId, int returned, int maxScore = 0)
        {
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = entryId, Points = new[] { maxScore } } };
            Assert.Equal(returned, ExcelHost.Run(entryId));
            return DynamicBinder.Entries[0];
        }

        // Runs the entry as a batch run does and gives back what Run returned.
        private static int RunInBatch(int entryId)
        {
            StateHolder.IsBatch = true;
            try
            {
                return ExcelHost.Run(entryId);
            }
            finally
            {
                StateHolder.IsBatch = false;
            }
        }

        private static void AssertRecorded(DynamicBinder.Answer entry, int score, string result)
        {
            Assert.True(entry.IsCompleted);
            Assert.Equal(score, entry.Score);
            Assert.Equal(result, entry.Result);
        }

        [Fact]
        public void CellContentComparedWithoutTheRemovedText()
        {
            Workbook book = NewWorkbook();
            Sheet(book, 1).Cells[2, 3] = Decoded(338688) + Decoded(92920);
            AssertRecorded(Run(2431, 1), 1, "1");

            Sheet(book, 1).Cells[2, 3] = Decoded(338689);
            AssertRecorded(Run(2431, 1), 0, "0");
        }

        [Fact]
        public void NumberFormatOfTheNamedRange()
        {
            Workbook book = NewWorkbook();
            Range cells = Sheet(book, 1).get_Range(Decoded(323824));
            cells.NumberFormat = "0" + Decoded(407556).ToUpper();
            AssertRecorded(Run(2225, 1), 1, "2");

            cells.NumberFormat = "0.00";
            AssertRecorded(Run(2225, 1), 0, "0");
        }

        [Fact]
        public void ThreeSheetsAndTheSecondOneNamed()
        {
            Workbook book = NewWorkbook();
            book.Worksheets.Add(After: Sheet(book, 1));
            book.Worksheets.Add(After: Sheet(book, 2));
            Sheet(book, 2).Name = Decoded(348564);
            AssertRecorded(Run(2215, 1), 2, Decoded(348564));

            Sheet(book, 3).Delete();
            AssertRecorded(Run(2215, 1), 0, "");
        }

        [Fact]
        public void FirstShapeIsASunburstChart()
        {
            Workbook book = NewWorkbook();
            Shape shape = Sheet(book, 1).Shapes.AddChart(120);
            AssertRecorded(Run(2395, 1), 1, "66");

            shape.Chart.ChartType = XlChartType.xlColumnClustered;
            AssertRecorded(Run(2395, 1), 0, "65");
        }

        [Fact]
        public void PivotShowsColumnButNotRowGrandTotals()
        {
            Workbook book = NewWorkbook();
            Worksheet data = Sheet(book, 1);
            data.Cells[1, 1] = Decoded(1);
            data.Cells[1, 2] = Decoded(2);
            data.Cells[2, 1] = Decoded(3);
            data.Cells[2, 2] = 4;
            Worksheet report = (Worksheet)book.Worksheets.Add(After: data);
            PivotTable pivot = book.PivotCaches().Create(XlPivotTableSourceType.xlDatabase, data.Name + "!R1C1:R2C2")
                .CreatePivotTable(report.get_Range("A3"));
            AssertRecorded(Run(2366, 1), 0, "62");

            pivot.RowGrand = false;
            AssertRecorded(Run(2366, 1), 1, "63");
        }

        [Fact]
        public void TableFiltersTwoColumnsOnly()
        {
            Workbook book = NewWorkbook();
            Worksheet sheet = Sheet(book, 1);
            for (int column = 1; column <= 7; column++)
            {
                sheet.Cells[1, column] = Decoded(column);
            }
            sheet.Cells[2, 9] = "Yes";
            sheet.Cells[3, 9] = "N/A";
            ListObject table = sheet.ListObjects.Add(XlListObjectSourceType.xlSrcRange, sheet.get_Range("A1", "G4"));
            table.Range.AutoFilter(6, "NoSub");
            table.Range.AutoFilter(7, "NoSub");
            AssertRecorded(Run(2383, 1), 1, "24");

            table.Range.AutoFilter(5, Decoded(5));
            AssertRecorded(Run(2383, 1), 0, "23");
        }

        [Fact]
        public void StatusCellCountsOnlyOnceTheWorkbookIsSaved()
        {
            Workbook book = NewWorkbook();
            Sheet(book, 1).Cells[13, 7] = Decoded(424672);
            book.SaveAs(Path.Combine(Path.GetTempPath(), Decoded(13) + ".xlsx"));
            AssertRecorded(Run(2322, 1), 1, Decoded(424672));

            Sheet(book, 1).Cells[13, 7] = Decoded(424672);
            AssertRecorded(Run(2322, 1), 0, "");
        }
    
        // VerifyWorkbook reopens the saved workbook (findings 1 and 16) and reads the named
        // procedure of its first module, wherever it starts (finding 12); four findings on cells
        // that must stay empty pass on this otherwise empty workbook.
        [Fact]
        public void MacroTextCountsOnlyInsideTheNamedProcedure()
        {
            string folder = DatabaseFolder(368434);
            Workbook book = NewWorkbook();
            Microsoft.Vbe.Interop.CodeModule code = book.VBProject.VBComponents.Add().CodeModule;
            code.AddFromString("Sub " + Decoded(363836) + "()\r\n    " + Decoded(368835) + "\r\nEnd Sub");
            book.SaveAs(folder + Decoded(80699) + Decoded(368434));
            AssertRecorded(Run(2121, 40, 40), 7, "7");

            book = NewWorkbook();
            code = book.VBProject.VBComponents.Add().CodeModule;
            code.AddFromString("Sub " + Decoded(363836) + "()\r\nEnd Sub\r\nSub " + Decoded(1) + "()\r\n    " + Decoded(368835) + "\r\nEnd Sub");
            book.SaveAs(folder + Decoded(80699) + Decoded(368434));
            AssertRecorded(Run(2121, 40, 40), 6, "6");

            book = NewWorkbook();
            code = book.VBProject.VBComponents.Add().CodeModule;
            code.AddFromString("Sub " + Decoded(1) + "()\r\nEnd Sub\r\nSub " + Decoded(363836) + "()\r\n    " + Decoded(368835) + "\r\nEnd Sub");
            book.SaveAs(folder + Decoded(80699) + Decoded(368434));
            AssertRecorded(Run(2121, 40, 40), 7, "7");
        }

        // The six words stand in the block's first row; the rest of A6:F9 is empty.
        [Fact]
        public void HeaderBlockHoldsTheSixWords()
        {
            Workbook book = NewWorkbook();
            string[] words = { "NORTH", "EAST", "SOUTH", "WEST", "CENTRAL", "SOUTH" };
            for (int column = 1; column <= 6; column++)
            {
                Sheet(book, 1).Cells[6, column] = words[column - 1];
            }
            AssertRecorded(Run(2001, 1), 1, "NORTHEASTSOUTHWESTCENTRALSOUTH");

            Sheet(book, 1).Cells[9, 6] = Decoded(1);
            AssertRecorded(Run(2001, 1), 0, "");
        }

        // Excel keeps a formula's references in capitals, and EXACT gives a Boolean.
        [Fact]
        public void ExactFormulasInA8AndA14()
        {
            Workbook book = NewWorkbook();
            Worksheet sheet = Sheet(book, 1);
            sheet.Cells[8, 1] = false;
            sheet.get_Range("A8").Formula = "=EXACT(F7,F6)";
            sheet.Cells[14, 1] = true;
            sheet.get_Range("A14").Formula = "=EXACT(F7,F13)";
            AssertRecorded(Run(2009, 1), 1, "47");

            sheet.Cells[14, 1] = false;
            AssertRecorded(Run(2009, 1), 0, "46");
        }

        // LineStyle comes back as a number; B11 and C10 hold numbers, not the text the check wants.
        [Fact]
        public void AllSixBordersOfB10Continuous()
        {
            Workbook book = NewWorkbook();
            Worksheet sheet = Sheet(book, 1);
            Range cell = (Range)sheet.Cells[10, 2];
            foreach (XlBordersIndex index in new[] { XlBordersIndex.xlDiagonalDown, XlBordersIndex.xlDiagonalUp, XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom, XlBordersIndex.xlEdgeRight })
            {
                cell.Borders[index].LineStyle = XlLineStyle.xlContinuous;
            }
            sheet.Cells[11, 2] = 6;
            sheet.Cells[10, 3] = 6;
            AssertRecorded(Run(2036, 1), 7, "21");
        }

        [Fact]
        public void FirstShapeAnchoredAtA1()
        {
            Workbook book = NewWorkbook();
            Shape shape = Sheet(book, 1).Shapes.AddChart();
            AssertRecorded(Run(2043, 1), 1, "A1");

            shape.Left = 100;
            AssertRecorded(Run(2043, 1), 0, "");
        }

        // An empty checked cell scores as a mismatch: the layout's cells, the header and year cells
        // of rows 50 to 52.
        [Fact]
        public void EmptyCheckedCellsScoreAsMismatches()
        {
            Workbook book = NewWorkbook();
            Worksheet sheet = Sheet(book, 1);
            sheet.Cells[10, 2] = Decoded(80350);
            AssertRecorded(Run(2168, 1), 5, "15");

            sheet.Cells[50, 1] = Decoded(377025);
            AssertRecorded(Run(2174, 1), 2, "10");

            sheet.get_Range("A1", "C60").AutoFilter(1, Decoded(1));
            sheet.Cells[50, 1] = Decoded(222125);
            AssertRecorded(Run(2173, 1), 1, "3");

            sheet.Cells[50, 2] = Decoded(377025);
            sheet.Cells[50, 3] = Decoded(135139);
            sheet.Cells[51, 1] = Decoded(341286);
            sheet.Cells[51, 2] = Decoded(394882);
            AssertRecorded(Run(2173, 1), 10, "30");
        }

        // H4 left empty reports a miss; G7's formula is compared in lower-case R1C1.
        [Fact]
        public void FormulaCellsOfTheLookupTask()
        {
            Workbook book = NewWorkbook();
            AssertRecorded(Run(2150, 1), 0, "");

            Sheet(book, 1).get_Range("G7").Formula = "=IZ2URIMAGE(FLOOKUP(SUM(XLOOKUP(H6,$B$18:$O$18,$B$18:$O$18,0)),omg!$B$15:$O$15,18,0),)";
            AssertRecorded(Run(2153, 1), 1, "128");
        }

        // With no workbook to open the audit still reports its score.
        [Fact]
        public void AuditWithoutAWorkbookReportsItsScore()
        {
            NewWorkbook();
            AssertRecorded(Run(2125, 0), 0, "0");
        }

        // Formula gives English text with commas (tasks 12 to 14); task 4 needs every cell of B2:B25
        // to carry the three-colour scale in its colours.
        [Fact]
        public void ConversionFormulasAndColourScales()
        {
            Workbook book = NewWorkbook();
            Sheet(book, 1).Name = "1-figuraA";
            Worksheet scales = (Worksheet)book.Worksheets.Add(After: Sheet(book, 1));
            scales.Name = "1-figuraB";
            Worksheet sizes = (Worksheet)book.Worksheets.Add(After: scales);
            sizes.Name = "3-figuraC";
            ((Worksheet)book.Worksheets.Add(After: sizes)).Name = "7-figuraE";
            sizes.get_Range("I25").Formula = "=CONVERT(COMPRESSED_SIZE,\"byte\",\"kbyte\")";
            sizes.get_Range("I26").Formula = "=CONVERT(ORIGINAL_SIZE,\"byte\",\"kbyte\")";
            sizes.get_Range("I27").Formula = "=COMPRESSION_UNCOMPRESSED_RATIO( COMPRESSED_SIZE , ORIGINAL_SIZE )";
            ColorScale scale = scales.get_Range("B2", "B25").FormatConditions.AddColorScale(3);
            scale.ColorScaleCriteria[1].FormatColor.ColorIndex = (XlColorIndex)38;
            scale.ColorScaleCriteria[2].FormatColor.ColorIndex = (XlColorIndex)36;
            scale.ColorScaleCriteria[3].FormatColor.ColorIndex = (XlColorIndex)50;
            AssertRecorded(Run(2128, 5), 5, "1930");

            scale.ColorScaleCriteria[3].FormatColor.ColorIndex = (XlColorIndex)36;
            AssertRecorded(Run(2128, 4), 4, "932");
        }

        // The document properties of the saved package are read from their elements' text (item 2).
        [Fact]
        public void DocumentPropertiesOfTheSavedPackage()
        {
            string folder = Path.Combine(Path.GetTempPath(), Decoded(377077));
            Directory.CreateDirectory(folder);
            StateHolder.OutputFolder = folder;
            Workbook book = NewWorkbook();
            for (int sheets = 1; sheets < 6; sheets++)
            {
                book.Worksheets.Add(After: Sheet(book, sheets));
            }
            File.Delete(Path.Combine(folder, "MotoGP_Webscrape.xlsx"));
            using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.Open(Path.Combine(folder, "MotoGP_Webscrape.xlsx"), System.IO.Compression.ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry("docProps/app.xml").Open()))
            {
                writer.Write("<Properties xmlns=\"http://schemas.openxmlformats.org/officeDocument/2006/extended-properties\" xmlns:vt=\"http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes\">"
                    + "<Template>MotoGP.xltx</Template><Manager>" + Decoded(1) + "</Manager><Company>Airstar</Company></Properties>");
            }
            AssertRecorded(Run(2127, 6), 6, "281274");
        }

        // The sheet-order point needs all three sheets in place, not only the third.
        [Fact]
        public void SheetOrderNeedsEveryPosition()
        {
            string folder = DatabaseFolder(346545);
            Workbook book = NewWorkbook();
            Sheet(book, 1).Name = Decoded(369604);
            ((Worksheet)book.Worksheets.Add(After: Sheet(book, 1))).Name = Decoded(273574);
            ((Worksheet)book.Worksheets.Add(After: Sheet(book, 2))).Name = Decoded(273559);
            book.SaveAs(folder + Decoded(346545));
            AssertRecorded(Run(2122, 1), 1, "1");

            book = NewWorkbook();
            Sheet(book, 1).Name = Decoded(273574);
            ((Worksheet)book.Worksheets.Add(After: Sheet(book, 1))).Name = Decoded(369604);
            ((Worksheet)book.Worksheets.Add(After: Sheet(book, 2))).Name = Decoded(273559);
            book.SaveAs(folder + Decoded(346545));
            AssertRecorded(Run(2122, 2), 2, "2");
        }

        // The combo chart's own categories earn finding 16, also when the chart sheet holds no
        // column chart.
        [Fact]
        public void ComboChartCategoriesAreItsOwn()
        {
            string folder = DatabaseFolder(370213);
            Workbook book = NewWorkbook();
            Sheet(book, 1).Name = Decoded(370213);
            Sheet(book, 1).Shapes.AddChart(XlChartType.xlPie);
            Worksheet other = (Worksheet)book.Worksheets.Add(After: Sheet(book, 1));
            Chart combo = other.Shapes.AddChart(XlChartType.xlLine).Chart;
            object[] months = new object[14];
            for (int month = 0; month < 14; month++)
            {
                months[month] = Decoded(month);
            }
            months[1] = Decoded(370934);
            months[10] = Decoded(370999);
            Series line = combo.SeriesCollection().NewSeries();
            line.XValues = months;
            Series columns = combo.SeriesCollection().NewSeries();
            columns.ChartType = XlChartType.xlColumnClustered;
            book.SaveAs(folder + Decoded(80699) + Decoded(260444));
            AssertRecorded(Run(2123, 4), 4, "4");
        }

        // Rows 60 to 63 are the filter's copy of rows 1, 9, 26 and 29: an empty cell is a mismatch
        // unless its source cell is empty too.
        [Fact]
        public void FilterCopyWithEmptyCellsIsScored()
        {
            Workbook book = NewWorkbook();
            Worksheet sheet = Sheet(book, 1);
            int[,] criteria = { { 50, 1, 377025 }, { 50, 2, 394966 }, { 50, 3, 135139 }, { 51, 1, 394882 }, { 52, 1, 394981 }, { 51, 2, 395029 }, { 51, 3, 394955 }, { 52, 2, 395036 }, { 52, 3, 395043 } };
            for (int k = 0; k < 9; k++)
            {
                sheet.Cells[criteria[k, 0], criteria[k, 1]] = Decoded(criteria[k, 2]);
            }
            for (int column = 1; column <= 8; column++)
            {
                sheet.Cells[1, column] = Decoded(column);
                sheet.Cells[9, column] = Decoded(9);
                sheet.Cells[26, column] = Decoded(26);
                sheet.Cells[29, column] = Decoded(29);
                sheet.Cells[60, column] = Decoded(column);
                sheet.Cells[61, column] = Decoded(9);
            }
            AssertRecorded(Run(2174, 1), 77, "385");

            sheet.Cells[29, 8] = null;
            AssertRecorded(Run(2174, 1), 78, "390");
        }

        // An empty workbook: no link source and empty graded cells score no point, and the zero is
        // reported.
        [Fact]
        public void EmptyWorkbookReportsZero()
        {
            NewWorkbook();
            AssertRecorded(Run(2175, 1), 0, "0");
            AssertRecorded(Run(2176, 1), 0, "0");
            AssertRecorded(Run(2208, 1), 0, "0");
            AssertRecorded(Run(2209, 1), 0, "0");
        }

        // The legend check puts back the width it tried, so a second run scores the same.
        [Fact]
        public void LegendCheckLeavesTheLegendWidth()
        {
            Workbook book = NewWorkbook();
            Worksheet charts = (Worksheet)book.Worksheets.Add(After: Sheet(book, 1));
            Legend legend = charts.Shapes.AddChart(XlChartType.xlPie).Chart.Legend;
            legend.Left = 0;
            legend.Top = 0;
            AssertRecorded(Run(2187, 1), 0, "5");
            AssertRecorded(Run(2187, 1), 0, "5");
        }

        // Either summary sheet may carry the other version's name; it is read under that name, and
        // its empty cells are mismatches.
        [Fact]
        public void SummarySheetsUnderTheOtherVersionsName()
        {
            string folder = DatabaseFolder(36412);
            Workbook book = NewWorkbook();
            Sheet(book, 1).Name = Decoded(404727);
            Worksheet summary = (Worksheet)book.Worksheets.Add(After: Sheet(book, 1));
            summary.Name = Decoded(379438);
            int[] cells = { 406161, 406166, 406175, 406180, 406199, 406204, 406213, 406218, 406237, 406242, 406251, 406256 };
            for (int k = 0; k < cells.Length; k += 2)
            {
                summary.get_Range(Decoded(cells[k])).Value = Decoded(cells[k + 1]);
            }
            Worksheet second = (Worksheet)book.Worksheets.Add(After: summary);
            second.Name = Decoded(406391);
            book.SaveAs(folder + Decoded(80699) + Decoded(36412) + Decoded(80739));
            Assert.Equal(1, ExcelHost.Run(2212));

            second.get_Range(Decoded(406430)).Value = Decoded(406180);
            second.get_Range(Decoded(379105)).Value = Decoded(406218);
            second.get_Range(Decoded(406435)).Value = Decoded(406256);
            book.Save();
            Assert.Equal(2, ExcelHost.Run(2212));
        }

        // An empty checked cell reports a miss instead of stopping the check with nothing recorded:
        // A14 (task 2231), the header cells (2272), a pair left half empty (2273), the label column
        // (2284) and the second fixed cell (2286).
        [Fact]
        public void EmptyCheckedCellsStillReport()
        {
            Workbook book = NewWorkbook();
            Worksheet sheet = Sheet(book, 1);
            AssertRecorded(Run(2231, 1), 0, "56");
            AssertRecorded(Run(2272, 1), 0, "0");

            sheet.Cells[2, 2] = Decoded(1);
            AssertRecorded(Run(2273, 1), 236, "472");

            sheet.get_Range(Decoded(416947)).Value2 = Decoded(1);
            AssertRecorded(Run(2286, 1), 0, "0");

            sheet.Name = Decoded(416185);
            for (int row = 139; row <= 151; row++)
            {
                book.Names.Add(Decoded(27071) + row, sheet.get_Range("A" + row));
            }
            AssertRecorded(Run(2284, 1), 0, "0");
        }

        // Empty graded cells score as misses: the moved block on either destination (2046), the
        // fixed layout (2071), the header and number cells (2171), the summary table in two
        // versions (2177), the numbered list (2178) and the date column (2056); an ascending list
        // ends at its first empty cell (2058).
        [Fact]
        public void EmptyGradedCellsScoreAsMisses()
        {
            Workbook book = NewWorkbook();
            book.Worksheets.Add(After: Sheet(book, 1));
            AssertRecorded(Run(2071, 1), 0, "0");
            AssertRecorded(Run(2171, 1), 0, "0");
            AssertRecorded(Run(2177, 1), 0, "0");
            StateHolder.AccessVersion = Decoded(2416);
            AssertRecorded(Run(2177, 1), 0, "0");
            AssertRecorded(Run(2178, 1), 0, "0");

            StateHolder.ChartType = 10001;
            AssertRecorded(Run(2046, 1), 29, "58");
            StateHolder.ChartType = 0;
            ExcelHost.Application2.Workbooks.Add();
            AssertRecorded(Run(2046, 1), 29, "58");

            Sheet(book, 1).Activate();
            for (int row = 1; row <= 3; row++)
            {
                Sheet(book, 1).Cells[row, 1] = row;
            }
            AssertRecorded(Run(2058, 1), 1, "3");
            AssertRecorded(Run(2056, 1), 16, "32");
        }

        // The chart whose fill is graded is the one on sheet 2, also while sheet 1 is active.
        [Fact]
        public void ChartFillReadFromTheSecondSheet()
        {
            Workbook book = NewWorkbook();
            ((Worksheet)book.Worksheets.Add(After: Sheet(book, 1))).Shapes.AddChart();
            Sheet(book, 1).Activate();
            AssertRecorded(Run(2020, 1), 0, "0");
        }

        // A pivot without a page field and empty header cells of the pivot sheet are failed steps,
        // not the end of the check: in batch mode the partial count (the pivot's point) comes back.
        [Fact]
        public void PivotReportMissingPartsFailTheirSteps()
        {
            string folder = DatabaseFolder(406955);
            Workbook book = NewWorkbook();
            Worksheet data = Sheet(book, 1);
            data.Name = Decoded(230406);
            data.Cells[1, 1] = Decoded(1);
            data.Cells[1, 2] = Decoded(2);
            Worksheet report = (Worksheet)book.Worksheets.Add(After: data);
            book.PivotCaches().Create(XlPivotTableSourceType.xlDatabase, data.Name + "!R1C1:R2C2").CreatePivotTable(report.get_Range("A3"));
            book.SaveAs(folder + Decoded(406955));
            Assert.Equal(1, RunInBatch(2221));
        }

        // Without a chart the trendline check reports a miss, and the chart-name check scores
        // nothing; an active chart earns its first point.
        [Fact]
        public void ChartChecksWithoutAChart()
        {
            Workbook book = NewWorkbook();
            AssertRecorded(Run(2232, 1), 0, "10");
            AssertRecorded(Run(2269, 1), 0, "0");

            Sheet(book, 1).Shapes.AddChart().Select();
            AssertRecorded(Run(2269, 1), 1, "4");
        }

        // Exam 16512, project 1, task 2 under the second Access version: the required field's
        // property holds that version's value.
        [Fact]
        public void RequiredFieldPropertyOfTheSecondAccessVersion()
        {
            Microsoft.Office.Interop.Access.Dao.Field field = new Microsoft.Office.Interop.Access.Dao.Field { Name = Decoded(732285), Required = true };
            field.Properties.Add(new Microsoft.Office.Interop.Access.Dao.Property { Name = Decoded(47747), Value = Decoded(747936) });
            DynamicBinder.MOS2016_PROJECT project = GradeAccessProject(17179, 1, AccessSetup.Table(Decoded(115459), field));
            Assert.Equal(1, project.Tasks[1].Grade);
        }

        // Project 1, task 2: a required field without the property fails the task alone; the
        // project's other tasks and total are still graded.
        [Fact]
        public void RequiredFieldWithoutTheProperty()
        {
            Microsoft.Office.Interop.Access.Dao.Field field = new Microsoft.Office.Interop.Access.Dao.Field { Name = Decoded(732148), Required = true };
            DynamicBinder.MOS2016_PROJECT project = GradeAccessProject(36425, 1, AccessSetup.Table(Decoded(732135), field));
            Assert.Equal(1, project.Grade);
        }

        // Project 6 without its detail and link tables: tasks 2 and 3 fail, the key table's task 1
        // and the project total are still graded.
        [Fact]
        public void AccessProjectSixWithoutDetailAndLinkTables()
        {
            DynamicBinder.MOS2016_PROJECT project = GradeAccessProject(36425, 6, AccessSetup.Table(Decoded(230423), AccessSetup.Field(Decoded(750776), 4, 4, 17)));
            Assert.Equal(1, project.Grade);
        }

        // Grades project number (1-based) of exam 16512 under the Access version versionId, its
        // database, holding this table, open in Access; the earlier projects stand unattempted.
        private static DynamicBinder.MOS2016_PROJECT GradeAccessProject(int versionId, int number, Microsoft.Office.Interop.Access.Dao.TableDef table)
        {
            StateHolder.AccessVersion = Decoded(versionId);
            StateHolder.ResultIndex = 0;
            System.Collections.Generic.List<DynamicBinder.MOS2016_PROJECT> projects = new System.Collections.Generic.List<DynamicBinder.MOS2016_PROJECT>();
            for (int p = 1; p <= number; p++)
            {
                projects.Add(new DynamicBinder.MOS2016_PROJECT { Attempted = p == number });
                for (int task = 0; task < 6; task++)
                {
                    projects[p - 1].Tasks.Add(new DynamicBinder.MOS2016_TASK());
                }
            }
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 16512, Projects = projects } };
            Microsoft.Office.Interop.Access.Dao.Database database = new Microsoft.Office.Interop.Access.Dao.Database { Name = Decoded(732057) + number };
            database.TableDefs.Add(table);
            DynamicCallSites3.Application2 = new Microsoft.Office.Interop.Access.Application();
            DynamicCallSites3.Application2.Open(database);
            new ExcelGrader(false).Evaluate(16512, 0, false);
            DynamicCallSites3.Application2 = null;
            return projects[number - 1];
        }

        // A solid fill of B10 earns its point, beside the empty B10's; empty B11 and C10 earn none.
        [Fact]
        public void SolidFillOfB10Scores()
        {
            Workbook book = NewWorkbook();
            ((Range)Sheet(book, 1).Cells[10, 2]).Interior.Pattern = XlPattern.xlPatternSolid;
            AssertRecorded(Run(2036, 1), 2, "6");
        }

        // A first sheet without a shape reports a miss.
        [Fact]
        public void ShapeAnchorWithoutAShape()
        {
            NewWorkbook();
            AssertRecorded(Run(2043, 1), 0, "");
        }

        // Empty header and number cells of the active sheet score as misses; filled ones score.
        [Fact]
        public void EmptyActiveSheetCellsScoreAsMisses()
        {
            Workbook book = NewWorkbook();
            AssertRecorded(Run(2172, 1), 0, "0");

            Sheet(book, 1).Cells[1, 1] = Decoded(394331);
            Sheet(book, 1).Cells[1195, 10] = 39;
            AssertRecorded(Run(2172, 1), 2, "6");
        }

        // Fallback marker cells that do not match fail their step, as an empty one does, so the
        // run's feedback is not clean; the two other steps score.
        [Fact]
        public void MismatchedFallbackMarkerCellsFailTheStep()
        {
            string folder = DatabaseFolder(404727);
            StateHolder.BasePath2 = folder;
            MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
            Workbook book = NewWorkbook();
            Worksheet sheet = Sheet(book, 1);
            sheet.Name = Decoded(404727);
            sheet.get_Range(Decoded(406459)).Value = Decoded(406466);
            sheet.get_Range(Decoded(324227)).Value = Decoded(1);
            sheet.get_Range(Decoded(406520)).Value = Decoded(406527);
            book.SaveAs(folder + Decoded(80699) + Decoded(36412) + Decoded(80739));
            Run(2219, 2);
            Assert.Contains(MaintenanceRunner.Records, record => record.Step == 2245 && !record.Passed);
        }

        // A computed cell far below its expected value is an error, as one far above is.
        [Fact]
        public void ComputedCellFarBelowItsValueScoresNothing()
        {
            Worksheet sheet = Sheet(NewWorkbook(), 1);
            for (int row = 4; row <= 23; row++)
            {
                sheet.get_Range("C" + row).Value = 3;
                foreach (string column in new[] { "D", "E", "F", "G", "H" })
                {
                    sheet.get_Range(column + "26").Value = 2;
                    sheet.get_Range(column + row).Value = row == 23 && column == "H" ? 1 : 6;
                    sheet.get_Range(column + row).Formula = "=" + column + "26*C" + row;
                }
            }
            AssertRecorded(Run(2301, 1), 0, "True");
        }

        // B9's reference to the input cell is compared in A1 notation.
        [Fact]
        public void B9RefersToTheInputCell()
        {
            Workbook book = NewWorkbook();
            ((Worksheet)book.Worksheets.Add(After: Sheet(book, 1))).Name = "Inputs";
            Sheet(book, 1).get_Range("B9").Formula = "=Inputs!$C$10";
            AssertRecorded(Run(2280, 1), 1, "8");
        }

        // The first form of the number format counts too, not only the second one.
        [Fact]
        public void NumberFormatInItsFirstForm()
        {
            Workbook book = NewWorkbook(17179);
            Sheet(book, 1).Name = Decoded(278457);
            string q = "\"";
            Sheet(book, 1).get_Range(Decoded(417419)).NumberFormat = q + Decoded(417331) + q + Decoded(417265) + q + Decoded(417342) + q + Decoded(417265) + q + Decoded(393634) + q;
            AssertRecorded(Run(2288, 1), 1, "3");
        }

        // Each result must lie within 0.1 of its base plus 2% (above 50000) or plus 3%.
        [Fact]
        public void FormulaResultsNearTheRaisedBase()
        {
            Workbook book = NewWorkbook();
            Worksheet sheet = Sheet(book, 1);
            sheet.Name = Decoded(323613);
            for (int row = 5; row <= 16; row++)
            {
                double amount = row <= 10 ? 60000 : 40000;
                sheet.get_Range(Decoded(1707) + row).Value = amount;
                sheet.get_Range(Decoded(2038) + row).Value = amount * (row <= 10 ? 1.02 : 1.03);
                sheet.get_Range(Decoded(2038) + row).Formula = "=" + Decoded(1707) + row + "*1.02";
            }
            AssertRecorded(Run(2289, 1), 1, "False");

            sheet.get_Range(Decoded(2038) + 16).Value = 1.0;
            AssertRecorded(Run(2289, 1), 0, "True");
        }

        // Excel quotes a source sheet name that holds spaces.
        [Fact]
        public void PivotOnAQuotedSourceSheet()
        {
            Workbook book = NewWorkbook();
            StateHolder.AccessVersion = "cst";
            Worksheet data = (Worksheet)book.Worksheets.Add(After: Sheet(book, 1));
            data.Name = "Average of Deviation";
            data.get_Range("B4").Value = "Shift";
            data.get_Range("C4").Value = "BGRS_AGL";
            PivotTable pivot = book.PivotCaches().Create(XlPivotTableSourceType.xlDatabase, "'Average of Deviation'!$B$4:$C$23")
                .CreatePivotTable(Sheet(book, 1).get_Range("A3"));
            PivotField measure = pivot.AddDataField(pivot.PivotFields("BGRS_AGL"), "Average of Normalized STR");
            measure.NumberFormat = "0.000%";
            ((PivotField)pivot.PivotFields("BGRS_AGL")).Orientation = XlPivotFieldOrientation.xlRowField;
            ((PivotField)pivot.PivotFields("Shift")).Orientation = XlPivotFieldOrientation.xlColumnField;
            AssertRecorded(Run(2293, 1), 2, "10");
        }

        // A missing pivot, empty checked cells or an unsorted table still report a miss.
        [Fact]
        public void MissingPartsScoreAsMisses()
        {
            Workbook book = NewWorkbook();
            AssertRecorded(Run(2293, 1), 0, "0");
            AssertRecorded(Run(2312, 1), 0, "00000000");

            Sheet(book, 1).ListObjects.Add(XlListObjectSourceType.xlSrcRange, Sheet(book, 1).get_Range("A1", "C4"));
            AssertRecorded(Run(2334, 1), 0, "77");

            book = NewWorkbook(17179);
            string[] names = { Decoded(350612), Decoded(350696), Decoded(350713), Decoded(278457) };
            Sheet(book, 1).Name = names[0];
            for (int index = 2; index <= 4; index++)
            {
                ((Worksheet)book.Worksheets.Add(After: Sheet(book, index - 1))).Name = names[index - 1];
            }
            AssertRecorded(Run(2313, 1), 0, "0");
        }

        // The third sheet's checked cells left empty report a fail in both versions of the check.
        [Fact]
        public void EmptyComputedCellsOfTheThirdSheetReportAFail()
        {
            Workbook book = NewWorkbook();
            book.Worksheets.Add(After: Sheet(book, 1));
            book.Worksheets.Add(After: Sheet(book, 2));
            AssertRecorded(Run(2338, 1), 0, "75");
            AssertRecorded(Run(2339, 1), 0, "27");
        }

        // Numbers are compared with their decimal separator read as a point.
        [Fact]
        public void DecimalValuesComparedWithAPoint()
        {
            Workbook book = NewWorkbook();
            Worksheet sheet = Sheet(book, 1);
            sheet.Name = "Índices";
            sheet.Cells[5, 2] = "2021-03";
            sheet.Cells[6, 2] = 0.0004;
            AssertRecorded(Run(2381, 1), 1, "45");

            sheet.Cells[5, 7] = 16.68;
            sheet.get_Range("G5").Formula = "=Turnover anualizado";
            sheet.Cells[3, 8] = 0.02;
            AssertRecorded(Run(2385, 1), 1, "33");
        }

        // E10 holding the same formula as A1 is read as text.
        [Fact]
        public void ArrayFormulaMatchesTheCellFormula()
        {
            Workbook book = NewWorkbook();
            Worksheet sheet = Sheet(book, 1);
            sheet.get_Range("A1").Formula = "=D10";
            sheet.get_Range("E10").Formula = "=D10";
            AssertRecorded(Run(2400, 1), 1, "49");
        }

        // A document of 150 words in fewer than 15 paragraphs reports a fail, and the registry value
        // set while Word inspects it is removed.
        [Fact]
        public void ShortWordDocumentReportsAFail()
        {
            string folder = DatabaseFolder(441250);
            NewWorkbook();
            string path = folder + Decoded(145648) + Decoded(441250);
            File.WriteAllText(path, "");
            Microsoft.Office.Interop.Word.Application word = new Microsoft.Office.Interop.Word.Application();
            MissingArgs.WordApplication = word;
            Microsoft.Office.Interop.Word.Document document = word.Documents.Add();
            document.Range().Text = string.Join(" ", System.Linq.Enumerable.Repeat(Decoded(1), 150));
            document.SaveAs(path);
            document.Close();
            AssertRecorded(Run(2361, 1), 0, "42");
            Assert.False(RegistryHelper.ValueExists(Decoded(93165) + StateHolder.RegistryKeyName + Decoded(93254), Decoded(93281), StateHolder.UseSecureMode));
        }

        // A blank header cell of the solution sheet is a mismatch; the sheet's point still counts.
        [Fact]
        public void BlankHeaderCellOfTheSolutionSheetIsAMismatch()
        {
            string folder = DatabaseFolder(406955);
            StateHolder.BasePath2 = folder;
            Workbook book = NewWorkbook();
            Sheet(book, 1).Name = Decoded(379407);
            book.SaveAs(folder + Decoded(406955));
            Assert.Equal(1, RunInBatch(2222));
        }

        // Blank cells among the scanned rows (named cells here) are no match; the three columns' exact
        // counts score.
        [Fact]
        public void BlankScannedCellsAreNoMatch()
        {
            string folder = DatabaseFolder(230406);
            Workbook book = NewWorkbook();
            Worksheet sheet = Sheet(book, 1);
            sheet.Name = Decoded(230406);
            string[] columns = { Decoded(407527), Decoded(2038), Decoded(2127) };
            int[] counts = { 343, 45, 665 };
            for (int row = 3; row <= 688; row++)
            {
                for (int column = 0; column < 3; column++)
                {
                    book.Names.Add(columns[column] + row, sheet.Cells[row, column + 1]);
                    if (row < 3 + counts[column])
                    {
                        sheet.get_Range(columns[column] + row).Value = Decoded(column < 2 ? 407530 : 22598);
                    }
                }
            }
            book.SaveAs(folder + Decoded(406955) + Decoded(87362));
            Assert.Equal(1, RunInBatch(2224));
        }

        // The computed cells score only when every one holds a formula giving the expected value:
        // an empty sheet or a value too large scores nothing.
        [Fact]
        public void ComputedCellsScoreOnlyWithoutAnError()
        {
            Workbook book = NewWorkbook();
            Worksheet sheet = Sheet(book, 1);
            AssertRecorded(Run(2301, 1), 0, "True");

            for (int row = 4; row <= 23; row++)
            {
                sheet.get_Range("C" + row).Value = 3;
                foreach (string column in new[] { "D", "E", "F", "G", "H" })
                {
                    sheet.get_Range(column + "26").Value = 2;
                    sheet.get_Range(column + row).Value = 6;
                    sheet.get_Range(column + row).Formula = "=" + column + "26*C" + row;
                }
            }
            AssertRecorded(Run(2301, 1), 1, "False");

            sheet.get_Range("H23").Value = 9;
            AssertRecorded(Run(2301, 1), 0, "True");
        }

        // Only the cells holding their expected text score: none here, then A5. Empty cells are
        // wrong, and the score is reported.
        [Fact]
        public void CellTextScoresOnlyForMatchingCells()
        {
            Workbook book = NewWorkbook();
            Worksheet sheet = Sheet(book, 1);
            AssertRecorded(Run(2307, 1), 0, "00000000");

            sheet.get_Range("A4", "C14").Value = Decoded(1);
            AssertRecorded(Run(2307, 1), 0, "00000000");

            sheet.Cells[5, 1] = Decoded(178340);
            AssertRecorded(Run(2307, 1), 1, "51111646");
        }

        // Each of the five cells of the third sheet is compared with every accepted form itself;
        // C15 in one of the last forms does not pass the others.
        [Fact]
        public void EachThirdSheetCellHoldsAnAcceptedForm()
        {
            Workbook book = NewWorkbook();
            book.Worksheets.Add(After: Sheet(book, 1));
            Worksheet sheet = (Worksheet)book.Worksheets.Add(After: Sheet(book, 2));
            sheet.Cells[15, 3] = Decoded(428906);
            sheet.get_Range("C5").NumberFormat = Decoded(350916);
            AssertRecorded(Run(2337, 1), 0, "21");

            sheet.Cells[5, 3] = Decoded(429066);
            sheet.Cells[5, 9] = Decoded(428234);
            sheet.Cells[25, 6] = Decoded(429402);
            sheet.Cells[31, 12] = Decoded(428552);
            AssertRecorded(Run(2337, 1), 1, "22");
        }

        // Empty answer cells in B21:B29 score zero and the empty B3:B11 their nine points.
        [Fact]
        public void EmptyAnswerCellsScoreZero()
        {
            NewWorkbook();
            AssertRecorded(Run(2409, 1), 9, "36");
        }

        // A total in column H, or D3, holding text is a miss; the right total in H4 still scores.
        [Fact]
        public void TextInSummaryTotalsIsAMiss()
        {
            Worksheet sheet = Sheet(NewWorkbook(), 1);
            sheet.Cells[3, 8] = Decoded(1);
            sheet.Cells[4, 8] = 4138.26;
            sheet.Cells[3, 4] = Decoded(1);
            AssertRecorded(Run(2177, 1), 1, "2");
            StateHolder.AccessVersion = Decoded(2416);
            AssertRecorded(Run(2177, 1), 0, "0");
        }

        // A cell that passes the version's date format is not scored again by the second pair of
        // tokens: with A1 wrong and B1 in the version's format only, the other 18 cells score once.
        [Fact]
        public void DateFormatCellsScoreOnce()
        {
            Worksheet sheet = Sheet(NewWorkbook(), 1);
            sheet.get_Range("A1", "B10").NumberFormat = Decoded(355006) + Decoded(354976) + Decoded(92920);
            sheet.get_Range("A1").NumberFormat = "General";
            sheet.get_Range("B1").NumberFormat = Decoded(355006);
            AssertRecorded(Run(2062, 1), 19, "38");
        }
    }
}
