using System.IO;
using System.IO.Compression;
using Cad;
using Xunit;

namespace Validation.Tests
{
    // The checks of the scripted host's documents, run through their handlers (PathParts.Run for
    // AppType 53, CommandRunner.Dispatch for 54, HandlerFiftyFive.Run for 55) on documents put into the
    // late-bound stand-in (stubs/Cad) as ScriptHost.Document2 and ScriptHost.Primary.
    public class ScriptHostDocumentTests
    {
        private static string D(int id)
        {
            return StringTable.Decode(id);
        }

        private static void StartEntry(int id)
        {
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = id } };
            StateHolder.ResultIndex = 0;
            StateHolder.AccessVersion = D(1986);
            StateHolder.OutputFolder = Path.Combine(Path.GetTempPath(), "scripthost-" + System.Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(StateHolder.OutputFolder);
            StateHolder.DatabasePath = Path.GetTempPath();
            StateHolder.Kind2 = "";
            StateHolder.IsBatch = false;
        }

        // The file the host saved: one line a cell of the first sheet, its address and text apart by a tab.
        private static void SaveDocument(params string[] cells)
        {
            File.WriteAllLines(StateHolder.OutputFolder + D(812350), cells);
        }

        // The checks have the host reopen its saved file in the document: each saved cell's text replaces
        // the open one's (a saved file without cells leaves what was put in); a missing file throws.
        private static CadObject Reopens(CadObject document)
        {
            return document.On("Open", args =>
            {
                foreach (string line in File.ReadAllLines((string)args[0]))
                {
                    string[] cell = line.Split('\t');
                    ((CadObject)document.Items[0]).Set(cell[0], Cell(cell[1], 0));
                }
                return null;
            });
        }

        // ColorRuleChecker.CountFirstRuleSet, id 11103.
        [Fact]
        public void CountFirstRuleSet_NeedsEverySetting()
        {
            StartEntry(11103);
            SaveDocument();
            CadObject document = new CadObject().Set(D(820375), D(1)).Set(D(961483), "3").Set(D(961559), D(348826))
                .Set(D(961508), D(348837)).Set(D(961610), D(135139)).Set(D(961661), "500").Set(D(961760), D(961863).ToUpper());
            ScriptHost.Document2 = Reopens(document);
            Assert.Equal(1, CommandRunner.Dispatch(11103));
            Assert.Equal(1, DynamicBinder.Entries[0].Score);
            Assert.Equal("9417105102", DynamicBinder.Entries[0].Result);

            StartEntry(11103);
            SaveDocument();
            document.Set(D(961661), "400");
            Assert.Equal(1, CommandRunner.Dispatch(11103));
            Assert.Equal(0, DynamicBinder.Entries[0].Score);
            Assert.Equal("00000000", DynamicBinder.Entries[0].Result);
        }

        private static CadObject Item(CadObject items, int index, int type, string flag, int name)
        {
            string prefix = D(834624) + index;
            return items.Set(prefix + D(825005), D(type)).Set(prefix + D(834861), flag).Set(prefix + D(834896), D(name));
        }

        // ChecksumValidator.ValidateChecksum, id 11200.
        [Fact]
        public void ValidateChecksum_NeedsExactlyThreeMatchingItems()
        {
            StartEntry(11200);
            SaveDocument();
            CadObject items = new CadObject().Set(D(93794), "3");
            Item(items, 0, 48207, "True", 828617);
            Item(items, 1, 71054, "False", 834917);
            Item(items, 2, 204253, "False", 829792);
            ScriptHost.Document2 = Reopens(new CadObject()).Set(D(820375), D(1)).Set(D(824737), D(2)).Set(D(834365), "True")
                .Set(D(834486), items).Set(D(834647), D(48207));
            Assert.Equal(1, HandlerFiftyFive.Run(11200));
            Assert.Equal(1, DynamicBinder.Entries[0].Score);
            Assert.Equal("66421665", DynamicBinder.Entries[0].Result);

            // The first item counts only while the document-level value matches its type.
            StartEntry(11200);
            SaveDocument();
            ((CadObject)ScriptHost.Document2).Set(D(834647), D(71054));
            Assert.Equal(1, HandlerFiftyFive.Run(11200));
            Assert.Equal(0, DynamicBinder.Entries[0].Score);
            Assert.Equal("00000000", DynamicBinder.Entries[0].Result);
        }

        // The primary document and the document CalculateScore (11012) gives all their points: 3 and 2.
        private static CadObject PrimaryDocument()
        {
            return new CadObject().Set(D(820375), D(1)).Set(D(957839), D(273167)).Set(D(1060379), D(359691))
                .Set(D(1060482), D(1060585)).Set(D(950829), D(339799)).Set(D(1060612), "").Set(D(990125), "1")
                .Set(D(985652), D(1060715).ToUpper()).Set(D(985865), "False");
        }

        private static CadObject ScoredDocument()
        {
            return new CadObject().Set(D(820375), D(1)).Set(D(1060921), "1").Set(D(926821), "2")
                .Set(D(1060964), "False").Set(D(1061102), D(985806));
        }

        // ScoreCalculator.CalculateScore, id 11012: its score is what it returns.
        [Fact]
        public void CalculateScore_AddsThePointsOfEachDocument()
        {
            StartEntry(11012);
            ScriptHost.Primary = PrimaryDocument();
            CadObject document = ScoredDocument();
            ScriptHost.Document2 = document;
            // Five properties, the option and its setting: 3; no archive: 0; the document: 2.
            Assert.Equal(5, PathParts.Run(11012));

            // A set flag on the document takes both of its points.
            document.Set(D(1060964), "True");
            Assert.Equal(3, PathParts.Run(11012));

            // Without a primary document only the document's points count.
            document.Set(D(1060964), "False");
            ScriptHost.Primary = null;
            Assert.Equal(2, PathParts.Run(11012));
            Assert.False(DynamicBinder.Entries[0].IsCompleted);
        }

        // ScoreCalculator.CountPassedChecks, id 11006: a setting of the primary document that is no number
        // loses the points of its chain, and the points before it are still reported.
        [Fact]
        public void CountPassedChecks_ReportsItsPointsWhenASettingIsNoNumber()
        {
            StartEntry(11006);
            StateHolder.BasePath = StateHolder.OutputFolder;
            ScriptHost.Document2 = ScoredDocument();
            ScriptHost.Primary = new CadObject().Set(D(820375), D(1)).Set(D(1097839), D(1097942)).Set(D(1097967), D(1098070))
                .Set(D(1098125), D(273266)).Set(D(950829), D(339799)).Set(D(1098228), "");
            try
            {
                Assert.Equal(1, PathParts.Run(11006));
                Assert.Equal(1, DynamicBinder.Entries[0].Score);
            }
            finally
            {
                ScriptHost.Primary = null;
            }
        }

        // ScoreCalculator.RunChecks2, id 11002: the client's folder is there but holds no item, so each of
        // its three checks fails instead of being left out of the failures.
        [Fact]
        public void RunChecks2_FailsTheChecksOfAnEmptyFolder()
        {
            StartEntry(11002);
            StateHolder.PrinterState = Difficulty.PrinterStates.None;
            MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
            CommandDispatcher.WorkFolder = StateHolder.OutputFolder;
            Directory.CreateDirectory(StateHolder.OutputFolder + D(645326));
            try
            {
                PathParts.Run(11002);
                foreach (int step in new[] { 4724, 4725, 4726 })
                    Assert.Contains(MaintenanceRunner.Records, r => r.Step == step && !r.Passed);
            }
            finally
            {
                CommandDispatcher.WorkFolder = "";
            }
        }

        // PathParts.Run takes the running host's documents into the empty holders. Marshal.GetActiveObject
        // reaches no stand-in here, so the host is handed in through ScriptHost.Cache, where the program
        // puts it: its active document becomes Document2, and its member ColorRuleChecker takes Primary
        // from (by the text StringTable 956920 names) becomes Primary.
        [Fact]
        public void Run_TakesTheDocumentsOfTheRunningHost()
        {
            StartEntry(11012);
            CadObject document = ScoredDocument(), primary = PrimaryDocument();
            ScriptHost.Document2 = null;
            ScriptHost.Primary = null;
            ScriptHost.Cache = new CadObject().Set("ActiveDocument", document).Set(D(956920), D(956995).ToUpper())
                .Set(D(955714), primary).Set(D(957018), new CadObject());
            try
            {
                Assert.Equal(5, PathParts.Run(11012));
                Assert.Same(document, ScriptHost.Document2);
                Assert.Same(primary, ScriptHost.Primary);

                // A document held is kept; by another text the host's other member is taken, here no document.
                ScriptHost.Document2 = ScoredDocument().Set(D(1060964), "True");
                ScriptHost.Primary = null;
                ((CadObject)ScriptHost.Cache).Set(D(956920), "");
                Assert.Equal(0, PathParts.Run(11012));
                Assert.NotSame(document, ScriptHost.Document2);
                Assert.Same(((CadObject)ScriptHost.Cache).Get(D(957018)), ScriptHost.Primary);
            }
            finally
            {
                ScriptHost.Cache = null;
                ScriptHost.Primary = null;
            }
        }

        // A paragraph of a text document of the host (ScriptHost.GetCell): its text, format, tab stops and
        // partCount parts of plain format.
        private static CadObject Paragraph(string text, int kind, int size, int partCount)
        {
            CadObject parts = new CadObject();
            for (int i = 0; i < partCount; i++)
            {
                parts.Add(new CadObject().Set("Text", "").Set("Format", new CadObject().Set("FontName", "").Set("FontSize", 0)
                    .Set("FontColor", 0).Set("BackColor", 0).Set("Bold", false).Set("Italic", false).Set("Underline", 0)
                    .Set("Alignment", 0).Set("Offset", 0)));
            }
            return new CadObject().Set("Text", text).Set("Format", new CadObject().Set("Kind", kind).Set("Size", size))
                .Set("Grid", new CadObject().Set("Rows", new CadObject())).Set("Parts", parts);
        }

        private static CadObject PartFormat(CadObject paragraph, int index)
        {
            return (CadObject)((CadObject)((CadObject)paragraph.Get("Parts")).Items[index]).Get("Format");
        }

        // A text document whose paragraphs the host numbers from 1.
        private static CadObject TextDocument(params CadObject[] paragraphs)
        {
            CadObject document = new CadObject { Base = 1 }.Set(D(820375), D(1));
            document.Add(paragraphs);
            return document;
        }

        // ScoreCalculator.ComputeScore, id 11010: a paragraph's text picks the rule, its format passes it.
        [Fact]
        public void ComputeScore_ChecksTheFormatOfTheParagraphsNamed()
        {
            StartEntry(11010);
            StateHolder.BasePath = StateHolder.OutputFolder;
            SaveDocument();
            CadObject title = Paragraph(D(1125201), 3, 0, 0);
            CadObject indented = Paragraph(D(1128546), 0, 1000, 0);
            ScriptHost.Document2 = Reopens(TextDocument(title, indented));
            Assert.Equal(2, PathParts.Run(11010));

            ((CadObject)title.Get("Format")).Set("Kind", 1);
            ((CadObject)indented.Get("Format")).Set("Size", 999);
            Assert.Equal(0, PathParts.Run(11010));
        }

        // ScoreCalculator.ValidateRecord, id 11009: the format of parts of three paragraphs found by their text.
        [Fact]
        public void ValidateRecord_ChecksThePartsOfThreeParagraphs()
        {
            StartEntry(11009);
            SaveDocument();
            CadObject first = Paragraph(D(1125201), 0, 0, 3);
            PartFormat(first, 0).Set("FontName", D(184384));
            PartFormat(first, 1).Set("FontSize", 20);
            PartFormat(first, 2).Set("FontColor", 128);
            CadObject second = Paragraph(D(1125270), 0, 0, 12);
            PartFormat(second, 0).Set("Bold", true);
            PartFormat(second, 9).Set("BackColor", 16776960);
            CadObject third = Paragraph(D(1126530), 0, 0, 24);
            PartFormat(third, 0).Set("Italic", true);
            PartFormat(third, 7).Set("Alignment", 4);
            PartFormat(third, 20).Set("Offset", -1);
            PartFormat(third, 21).Set("Offset", 1);
            PartFormat(third, 23).Set("Underline", 1);
            ScriptHost.Document2 = Reopens(TextDocument(first, second, third)).Set(D(926787), 3);
            Assert.Equal(10, PathParts.Run(11009));

            PartFormat(first, 2).Set("FontColor", 255);
            PartFormat(third, 23).Set("Underline", 0);
            Assert.Equal(8, PathParts.Run(11009));
        }

        // ScoreCalculator.VerifyTimedStages, id 11004: the tab stops come from the file the host saves.
        [Fact]
        public void VerifyTimedStages_ReadsTheTabStopsTheHostSaved()
        {
            StartEntry(11004);
            StateHolder.AccessVersion = D(17179);
            StateHolder.DatabasePath = StateHolder.OutputFolder;
            string stops = "0\t0\t0\t0\r\n9000\t0\t0\t2";
            // The check unpacks into a folder and then looks for the text file beside it (the two names are
            // joined without a separator), so the saved archive's entry steps out of that folder.
            CadObject document = TextDocument(Paragraph("", 0, 0, 0), Paragraph("", 0, 0, 0), Paragraph("\t" + D(178513), 0, 0, 0))
                .On("Save", args =>
                {
                    string archive = StateHolder.DatabasePath + PathParts.Separator + "ams/AyudaExcel/Validaciones.zip";
                    Directory.CreateDirectory(Path.GetDirectoryName(archive));
                    File.Delete(archive);
                    using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.Open(archive, System.IO.Compression.ZipArchiveMode.Create))
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry("../InfoEscenario.xmlValidaciones.txt").Open()))
                    {
                        writer.Write(stops);
                    }
                    return null;
                });
            ScriptHost.Document2 = document;
            Assert.Equal(1, PathParts.Run(11004));
            Assert.Equal(1, DynamicBinder.Entries[0].Score);
            Assert.Equal("210711293", DynamicBinder.Entries[0].Result);

            StartEntry(11004);
            StateHolder.AccessVersion = D(17179);
            StateHolder.DatabasePath = StateHolder.OutputFolder;
            stops = "0\t0\t0\t0\r\n9000\t0\t0\t0";
            Assert.Equal(1, PathParts.Run(11004));
            Assert.Equal(0, DynamicBinder.Entries[0].Score);
            Assert.Equal("00000000", DynamicBinder.Entries[0].Result);
        }

        // A cell of a sheet of the host (ScriptHost.FindElement).
        private static CadObject Cell(string text, int alignment)
        {
            return new CadObject().Set("Text", text).Set("Font", new CadObject().Set("Color", 0))
                .Set("Paragraph", new CadObject().Set("Alignment", alignment));
        }

        // ScoreCalculator.ValidateBasicStatus, id 11007: the four cells are read from the file the host saved.
        [Fact]
        public void ValidateBasicStatus_GradesTheSavedFile()
        {
            string[] cells = { D(323837), D(323842), D(926816), D(1099372) };
            string[] texts = { D(1104101), D(1061981), D(1062034), D(1104118) };
            CadObject sheet = new CadObject();
            for (int i = 0; i < 4; i++)
            {
                sheet.Set(cells[i], Cell(texts[i], 0));
                cells[i] += "\t" + texts[i];
            }
            StartEntry(11007);
            SaveDocument(cells);
            ScriptHost.Document2 = Reopens(new CadObject().Set(D(820375), D(1)).Add(sheet));
            Assert.Equal(1, PathParts.Run(11007));
            Assert.Equal(1, DynamicBinder.Entries[0].Score);
            Assert.Equal("64781533", DynamicBinder.Entries[0].Result);

            // The open document still holds the right text; the saved file holds other text in its last cell.
            StartEntry(11007);
            cells[3] = D(1099372) + "\t" + D(1);
            SaveDocument(cells);
            sheet.Set(D(1099372), Cell(D(1104118), 0));
            Assert.Equal(1, PathParts.Run(11007));
            Assert.Equal(0, DynamicBinder.Entries[0].Score);
            Assert.Equal("00000000", DynamicBinder.Entries[0].Result);
        }

        // ScoreCalculator.RunChecks, id 11000: one table of five rows and seven columns, its header and text.
        [Fact]
        public void RunChecks_NeedsOneTableOfSevenColumns()
        {
            StartEntry(11000);
            StateHolder.DatabasePath = StateHolder.OutputFolder;
            CadObject table = new CadObject().Set("RowCount", 5).Set("ColumnCount", 7).Set(D(323819), Cell("", 3));
            for (char column = 'A'; column <= 'G'; column++)
            {
                table.Set(column + "1", Cell(column == 'A' ? D(1133749) : "", 0));
            }
            CadObject document = new CadObject().Set(D(820375), D(1)).Add(table);
            string opened = null;
            document.On("Close", args => null).On("Quit", args => null).On("PrintOut", args => null)
                .On("Open", args => opened = (string)args[0]);
            ScriptHost.Document2 = document;
            // Rows, alignment, columns and text; the saved file's setting is not there.
            Assert.Equal(4, PathParts.Run(11000));

            // A second table fails the task; in a batch the host is quit and the saved file reopened.
            StartEntry(11000);
            StateHolder.DatabasePath = StateHolder.OutputFolder;
            StateHolder.IsBatch = true;
            document.Add(new CadObject().Set("RowCount", 1).Set("ColumnCount", 0));
            Assert.Equal(0, PathParts.Run(11000));
            Assert.Equal(Path.GetFullPath(StateHolder.DatabasePath + PathParts.Separator + D(1062398)), opened);
            Assert.False(DynamicBinder.Entries[0].IsCompleted);
        }

        // ScoreCalculator.Evaluate, id 11011: the document's shapes read by indexed member names.
        [Fact]
        public void Evaluate_ScoresTheShapesOfTheDocument()
        {
            StartEntry(11011);
            string shape = D(1062087) + "0";
            CadObject document = new CadObject().Set(D(820375), D(1)).Set(D(926821), "1")
                .Set(shape + D(1037773), D(1052817)).Set(shape + D(1062351), D(354697)).On("Close", args => null);
            ScriptHost.Document2 = document;
            Assert.Equal(2, PathParts.Run(11011));

            document.Set(shape + D(1062351), D(1));
            Assert.Equal(1, PathParts.Run(11011));
        }

        // ScoreCalculator.Evaluate, id 11011: every document step passes, but there is no saved file to unpack
        // for the shapes' places, so the task fails instead of taking the entry's maximum.
        [Fact]
        public void Evaluate_FailsWithoutTheSavedFile()
        {
            StartEntry(11011);
            DynamicBinder.Entries[0].Points = new[] { 9 };
            StateHolder.DatabasePath = StateHolder.OutputFolder;
            StateHolder.Kind2 = D(175247);
            CadObject document = new CadObject().Set(D(820375), D(1)).Set(D(926821), "4");
            int[] seconds = { 1, 1062270, 1, 1 };
            for (int i = 0; i < 4; i++)
            {
                string shape = D(1062087) + i;
                document.Set(shape + D(1037773), i < 2 ? D(1062128) : D(1)).Set(shape + D(1062189), "")
                    .Set(shape + D(1062220), i == 0 ? "" : D(seconds[i])).Set(shape + D(1062247), "101");
            }
            document.On("Close", args => null).On("Quit", args => null).On("PrintOut", args => null).On("Open", args => null);
            ScriptHost.Document2 = document;
            Assert.Equal(5, PathParts.Run(11011));
            Assert.False(DynamicBinder.Entries[0].IsCompleted);
        }

        // ScoreCalculator.Evaluate, id 11011: the saved file places the second shape's start on the line the
        // first gives (y = x + 90), so the distance step scores: 4353, 4358 and both points of 4359.
        [Fact]
        public void Evaluate_MeasuresTheDistanceFromTheShapesPoint()
        {
            StartEntry(11011);
            StateHolder.DatabasePath = StateHolder.OutputFolder;
            CadObject document = new CadObject().Set(D(820375), D(1)).Set(D(926821), "0").On("Close", args => null);
            ScriptHost.Document2 = document;
            // The check reads the unpacked file beside its folder (the two names joined), so the entry steps out of it.
            string xml = "<r xmlns:a='" + D(1062438) + "'><a:" + D(1062429) + Shape(10, 110, 10, 110) + "/><a:" + D(1062429) + Shape(50, 120, 140, 200)
                + "/><a:" + D(1062740) + " m='" + D(1062387) + "'/><a:" + D(1062775) + " " + D(1062800) + "='40' " + D(1062811) + "='100' " + D(1062822) + "='90' " + D(1062841) + "='90'/></r>";
            using (ZipArchive zip = ZipFile.Open(StateHolder.DatabasePath + PathParts.Separator + D(1062398), ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry("../" + D(812350) + D(812561)).Open()))
            {
                writer.Write(xml);
            }
            Assert.Equal(4, PathParts.Run(11011));
        }

        private static string Shape(int x1, int x2, int y1, int y2)
        {
            return " " + D(1062537) + "='" + x1 + "' " + D(1062550) + "='" + x2 + "' " + D(1062563) + "='" + y1 + "' " + D(1062576) + "='" + y2 + "'";
        }
    }
}
