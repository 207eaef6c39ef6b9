using System;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Xunit;
using WordApp = Microsoft.Office.Interop.Word.Application;

namespace Validation.Tests
{
    // Each test fills a Word stand-in, runs an entry through MissingArgs.Run and reads what was
    // recorded on the entry being graded.
    public class WordChecksTests
    {
        private static string S(int id) { return StringTable.Decode(id); }

        private static Document NewDocument(string text, int accessVersion = 1986)
        {
            WordApp app = new WordApp();
            MissingArgs.WordApplication = app;
            MissingArgs.ActiveDocument = null;
            MissingArgs.FirstDocument = null;
            MissingArgs.SecondDocument = null;
            StateHolder.ResultIndex = 0;
            StateHolder.AccessVersion = S(accessVersion);
            StateHolder.ChartType = 0;
            DocumentFormatChecker.UseAlternateWorkbookA = false;
            DocumentFormatChecker.HideComments = false;
            DocumentFormatChecker.IncludeNotes = false;
            DocumentFormatChecker.CompactOutput = false;
            Document document = app.Documents.Add();
            document.Range().Text = text;
            return document;
        }

        // Runs the entry on a fresh entry (the active document attached anew) and returns it;
        // returned is what Run gave back.
        private static DynamicBinder.Answer Run(int entryId, int returned)
        {
            MissingArgs.ActiveDocument = null;
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = entryId } };
            Assert.Equal(returned, MissingArgs.Run(entryId));
            return DynamicBinder.Entries[0];
        }

        // Runs the entry as ProgressCalculator.ProcessEntry does: the holders let go of and the
        // steps cleared first, then MissingArgs.Run; running is the Word Marshal.GetActiveObject would
        // find (none under Mono), handed in through the holder.
        private static DynamicBinder.Answer Process(int entryId, int maxScore, int returned, WordApp running = null)
        {
            MaintenanceRunner.CloseApplications();
            MissingArgs.WordApplication = running;
            MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
            MaintenanceRunner.SharedFlags = new int[1];
            MaintenanceRunner.LoadFlags(entryId, ref MaintenanceRunner.SharedFlags);
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = entryId, Points = new[] { maxScore } } };
            Assert.Equal(returned, MissingArgs.Run(entryId));
            return DynamicBinder.Entries[0];
        }

        private static void AssertRecorded(DynamicBinder.Answer entry, int score, string result)
        {
            Assert.True(entry.IsCompleted);
            Assert.Equal(score, entry.Score);
            Assert.Equal(result, entry.Result);
        }

        [Fact]
        public void LastWordKeepsAutomaticColourAndNoBold()
        {
            Document document = NewDocument("x " + S(723609) + "\r", 720324);
            AssertRecorded(Run(1000, 1), 1, "34111111114");

            document.Range().Words[2].Font.Bold = 1;
            AssertRecorded(Run(1000, 1), 0, "00100000000");
        }

        [Fact]
        public void WordBeforePunctuationGradedOnItsOwnSize()
        {
            Document document = NewDocument("x " + S(178481) + ".\r", 17179);
            document.Range().Words[2].Font.Size = 10;
            AssertRecorded(Run(1000, 1), 1, "34111111114");
        }

        [Fact]
        public void CandidatesRunningWordGradedAfterHeldSessionsClose()
        {
            // The Word held from an earlier entry is let go of; the candidate's Word runs beside it.
            NewDocument("x\r", 720324);
            WordApp candidate = new WordApp();
            Document document = candidate.Documents.Add();
            document.Range().Text = "x " + S(723609) + "\r";
            AssertRecorded(Process(1000, 1, 1, candidate), 1, "34111111114");
            Assert.Same(candidate, MissingArgs.WordApplication);

            WordApp another = new WordApp();
            Document other = another.Documents.Add();
            other.Range().Text = "x " + S(723609) + "\r";
            other.Range().Words[2].Font.Bold = 1;
            AssertRecorded(Process(1000, 1, 1, another), 0, "00100000000");

            // No Word runs (GetActiveObject fails): a new one is started, with no document to grade.
            Process(1000, 1, 0);
            Assert.Equal(0, MissingArgs.WordApplication.Documents.Count);
        }

        [Fact]
        public void SecondCheckOfTheCandidatesRunningWordScoresAsTheFirst()
        {
            // ✔ twice: the Word the first check took is the candidate's, and stays open for the second.
            NewDocument("x " + S(723609) + "\r", 720324);
            WordApp candidate = MissingArgs.WordApplication;
            AssertRecorded(Process(1000, 1, 1, candidate), 1, "34111111114");
            AssertRecorded(Process(1000, 1, 1, candidate), 1, "34111111114");
        }

        [Fact]
        public void FootnoteWordingNumberingAndPlace()
        {
            Document document = NewDocument("a " + S(1005) + "\r");
            document.Footnotes.NumberStyle = WdNoteNumberStyle.wdNoteNumberStyleLowercaseRoman;
            Footnote note = document.Footnotes.Add(document.Range(0, 2 + S(1005).Length), null, S(1478955));
            AssertRecorded(Run(1002, 1), 3, "1");

            note.Range.Text = S(1);
            AssertRecorded(Run(1002, 1), 0, "1");
        }

        [Fact]
        public void EndnoteInFirstParagraphNumberedInCapitalRoman()
        {
            Document document = NewDocument(S(1443644) + " x\r", 2012);
            document.Endnotes.Add(document.Range(0, S(1443644).Length + 2), null, S(1479148));
            AssertRecorded(Run(1004, 1), 0, "1");

            document.Endnotes.NumberStyle = WdNoteNumberStyle.wdNoteNumberStyleUppercaseRoman;
            AssertRecorded(Run(1004, 1), 6, "1");
        }

        [Fact]
        public void EndnoteTextWithDashBeforeItsLastWord()
        {
            Document document = NewDocument("a / IL18 b\r");
            document.Endnotes.Add(document.Range(0, 1), null, "Endnote 1 – final");
            StateHolder.CheckParagraphCode = true;
            try
            {
                AssertRecorded(Run(1024, 1), 5, "arial");
            }
            finally
            {
                StateHolder.CheckParagraphCode = false;
            }
        }

        [Fact]
        public void CrossReferenceToBookmark()
        {
            Document document = NewDocument(S(1479371) + "\r");
            document.Bookmarks.Add(S(671445), document.Range(0, 2));
            AssertRecorded(Run(1005, 1), 1, "2");

            Document other = NewDocument(S(1479371) + "\r");
            other.Bookmarks.Add(S(1), other.Range(0, 2));
            AssertRecorded(Run(1005, 1), 0, "0");
        }

        [Fact]
        public void TrackedReplacementCountsInsertionAndDeletion()
        {
            Document document = NewDocument(S(175542) + " " + S(2) + "\r", 17179);
            document.TrackRevisions = true;
            document.Range(0, S(175542).Length).Text = S(1482086);
            AssertRecorded(Run(1007, 1), 11, "22");

            Document untracked = NewDocument(S(175542) + " " + S(2) + "\r", 17179);
            untracked.Range(0, S(175542).Length).Text = S(1482086);
            AssertRecorded(Run(1007, 1), 0, "0");
        }

        [Fact]
        public void MacroCodeInNamedModule()
        {
            NewDocument("x\r");
            Microsoft.Vbe.Interop.VBProject project = MissingArgs.WordApplication.VBE.VBProjects.Add();
            project.Name = S(329284);
            Microsoft.Vbe.Interop.VBComponent component = project.VBComponents.Add();
            component.Name = S(329324);
            component.CodeModule.AddFromString(S(1482587) + "\n" + S(1482612) + " " + S(1482669));
            AssertRecorded(Run(1008, 1), 0, "0");

            component.CodeModule.AddFromString(S(1482919));
            AssertRecorded(Run(1008, 1), 1, "3");
        }

        [Fact]
        public void MacroCodeUnderOptionScoresEitherPatternSet()
        {
            NewDocument("x\r");
            DocumentFormatChecker.CompactOutput = true;
            Microsoft.Vbe.Interop.VBProject project = MissingArgs.WordApplication.VBE.VBProjects.Add();
            project.Name = S(329284);
            Microsoft.Vbe.Interop.VBComponent component = project.VBComponents.Add();
            component.Name = S(329324);
            try
            {
                component.CodeModule.AddFromString(S(1482587));
                AssertRecorded(Run(1008, 1), 0, "0");

                component.CodeModule.AddFromString(S(1482919) + " " + S(1482990));
                AssertRecorded(Run(1008, 1), 1, "3");
            }
            finally
            {
                DocumentFormatChecker.CompactOutput = false;
            }
        }

        [Fact]
        public void MergeFieldWithDataSourceAndGreeting()
        {
            StateHolder.DatabasePath = Path.GetTempPath();
            Document document = NewDocument(S(1426358) + "\r" + S(665835) + " " + S(3) + "\r", 17179);
            int fieldStart = S(1426358).Length + 1 + S(665835).Length + 1;
            document.Fields.Add(document.Range(fieldStart, fieldStart + S(3).Length), WdFieldType.wdFieldMergeField, " \"" + S(1426319) + "\" ");
            document.MailMerge.OpenDataSource(Path.GetTempPath() + S(1427133));
            AssertRecorded(Run(1015, 1), 1, "41");

            document.MailMerge.OpenDataSource(Path.GetTempPath() + S(4));
            AssertRecorded(Run(1015, 1), 0, "00");
        }

        [Fact]
        public void TableStyleBasedOnExpectedStyle()
        {
            Document document = NewDocument("x\r");
            Style baseStyle = document.Styles.Add(S(1553570), WdStyleType.wdStyleTypeTable);
            Style style = document.Styles.Add(S(92486), WdStyleType.wdStyleTypeTable);
            style.BaseStyle = baseStyle;
            style.Font.Name = S(133709);
            document.Tables.Add(document.Range(0, 0), 2, 2).Style = style;
            AssertRecorded(Run(1017, 1), 1, "55");

            style.Font.Name = S(5);
            AssertRecorded(Run(1017, 1), 0, "54");
        }

        [Fact]
        public void SecondSectionInTwoColumns()
        {
            Document document = NewDocument("a\f" + S(1443121) + "\fb\r");
            document.Sections[2].PageSetup.TextColumns.SetCount(2);
            AssertRecorded(Run(1020, 1), 3, "2");

            document.Sections[2].PageSetup.TextColumns.SetCount(1);
            DynamicBinder.Answer entry = Run(1020, 0);
            Assert.False(entry.IsCompleted);
        }

        [Fact]
        public void SingleFieldCodeWithSwitch()
        {
            Document document = NewDocument("x y\r");
            Field field = document.Fields.Add(document.Range(2, 3), null, S(428151) + " " + S(1443372));
            AssertRecorded(Run(1022, 1), 3, "3");

            field.Code.Text = S(428151);
            Assert.False(Run(1022, 0).IsCompleted);
        }

        [Fact]
        public void ReadOnlyProtectionIsLifted()
        {
            Document document = NewDocument("x\r");
            document.Protect(WdProtectionType.wdAllowOnlyReading, null, "notandy");
            AssertRecorded(Run(1026, 1), 2, "Open");
            Assert.Equal(WdProtectionType.wdNoProtection, document.ProtectionType);

            Assert.False(Run(1026, 0).IsCompleted);
        }

        [Fact]
        public void ComparedDocumentsDifferInMarker()
        {
            Document first = NewDocument(S(1084782) + "\r");
            Document second = MissingArgs.WordApplication.Documents.Add();
            second.Range().Text = S(6) + "\r";
            AssertRecorded(Run(1029, 1), 3, "2");

            MissingArgs.FirstDocument = null;
            MissingArgs.SecondDocument = null;
            second.Range().Text = S(1084782) + "\r";
            AssertRecorded(Run(1029, 1), 1, "2");
        }

        [Fact]
        public void ComparedDocumentsMarkerInSecondOfOtherVariant()
        {
            NewDocument(S(6) + "\r", 17179);
            Document second = MissingArgs.WordApplication.Documents.Add();
            second.Range().Text = S(1451886) + "\r";
            AssertRecorded(Run(1029, 1), 3, "2");
        }

        [Fact]
        public void BibliographySourceField()
        {
            NewDocument("x\r", 2012);
            StateHolder.OutputFolder = Path.GetTempPath();
            MissingArgs.WordApplication.Bibliography.Sources.Add("<Source><" + S(118677) + ">" + S(1452506) + "</" + S(118677) + "></Source>");
            AssertRecorded(Run(1031, 1), 1, "1");

            NewDocument("x\r", 2012);
            MissingArgs.WordApplication.Bibliography.Sources.Add("<Source><" + S(118677) + ">" + S(7) + "</" + S(118677) + "></Source>");
            AssertRecorded(Run(1031, 1), 0, "0");
        }

        // The embedded chart reached by late binding, with its data read back by name.
        private static void EmbedChart(Document document, object firstCount)
        {
            document.InlineShapes.AddPicture(S(8));
            LateBoundObject data = new LateBoundObject();
            object[] values = { S(323769), "", S(323774), 2002, S(323792), 2003, S(40136), 0.8, S(324217), 0.9, S(192143), 0.2, S(324227), 0.1 };
            data.Members[S(323716)] = new Func<object, object>(key =>
            {
                LateBoundObject cell = new LateBoundObject();
                for (int i = 0; i < values.Length; i += 2) if (Equals(values[i], key)) cell.Members[S(33551)] = values[i + 1];
                return cell;
            });
            data.Members[S(327305)] = new Func<object, object>(key =>
            {
                string text = Equals(key, S(324212)) ? S(4375) : Equals(key, S(324222)) ? S(324487) : "";
                LateBoundObject lower = new LateBoundObject();
                lower.Members[S(182977)] = new Func<object>(() => text);
                LateBoundObject trimmed = new LateBoundObject();
                trimmed.Members[S(192349)] = new Func<object>(() => lower);
                LateBoundObject value = new LateBoundObject();
                value.Members[S(323135)] = new Func<object>(() => trimmed);
                LateBoundObject cell = new LateBoundObject();
                cell.Members[S(33551)] = value;
                return cell;
            });
            LateBoundObject sheet = new LateBoundObject();
            sheet.Members[S(323727)] = data;
            LateBoundObject series = new LateBoundObject();
            series.Members[S(93794)] = firstCount;
            LateBoundObject chart = new LateBoundObject();
            chart.Members[S(323746)] = sheet;
            chart.Members[S(321304)] = series;
            LateBoundObject ole = new LateBoundObject();
            ole.Members[S(323505)] = chart;
            ole.Members[S(327271)] = new Action(() => { });
            LateBoundObject shape = new LateBoundObject();
            shape.Members[S(323518)] = ole;
            LateBoundObject shapes = new LateBoundObject();
            shapes.Items[1] = shape;
            document.LateBound[S(327280)] = shapes;
        }

        [Fact]
        public void EmbeddedChartDataWithoutPackage()
        {
            StateHolder.LocalRootPath = Path.Combine(Path.GetTempPath(), "wordchecks");
            Document document = NewDocument("x\r");
            EmbedChart(document, 2);
            AssertRecorded(Run(1019, 1), 1, "12");

            Document other = NewDocument("x\r");
            EmbedChart(other, 3);
            Assert.False(Run(1019, 0).IsCompleted);
        }

        // The page layout check's (1013) document: its text in 72 points, centred on a page of the
        // given orientation.
        internal static void LayOut(Document document, WdOrientation orientation)
        {
            document.Range().Font.Size = 72;
            document.Range().ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
            document.PageSetup.Orientation = orientation;
            document.PageSetup.VerticalAlignment = WdVerticalAlignment.wdAlignVerticalCenter;
        }

        [Fact]
        public void PageLayoutGradedOnSavedFileWithChangesAccepted()
        {
            string folder = Path.Combine(Path.GetTempPath(), "wordlayout") + Path.DirectorySeparatorChar;
            StateHolder.BasePath2 = folder;
            StateHolder.Kind2 = "";
            StateHolder.IsBatch = false;
            MissingArgs.Overrides.Locked = false;
            Document document = NewDocument(S(9) + "\r" + S(10) + "\r");
            LayOut(document, WdOrientation.wdOrientLandscape);
            // The second paragraph is a tracked deletion, gone once the changes are accepted.
            document.TrackRevisions = true;
            document.Range(S(9).Length + 1, document.Range().End).Text = "";
            document.SaveAs(folder + S(172243) + S(260467));
            DynamicBinder.Answer entry = Run(1013, 4);
            Assert.False(entry.IsCompleted);
            Assert.Equal(0, document.Revisions.Count);

            StateHolder.BasePath2 = folder + S(11);
            Assert.False(Run(1013, 0).IsCompleted);
        }

        [Fact]
        public void PageLayoutInBatchFailsWhenSavedFileMissing()
        {
            string folder = Path.Combine(Path.GetTempPath(), "wordbatch") + Path.DirectorySeparatorChar;
            StateHolder.BasePath2 = folder;
            StateHolder.Kind2 = "";
            StateHolder.IsBatch = true;
            StateHolder.LogPath = Path.GetTempFileName();
            MissingArgs.Overrides.Locked = false;
            Document document = NewDocument(S(9) + "\r");
            LayOut(document, WdOrientation.wdOrientLandscape);
            document.SaveAs(folder + S(172243) + S(260467));
            try
            {
                AssertRecorded(Process(1013, 4, 4), 4, "4");

                // The failure text is logged with the score before the document is printed.
                StateHolder.BasePath2 = folder + S(11);
                Assert.False(Process(1013, 4, 0).IsCompleted);
                Assert.EndsWith(" 0" + Environment.NewLine + "1013" + Environment.NewLine, File.ReadAllText(StateHolder.LogPath));
            }
            finally
            {
                StateHolder.IsBatch = false;
                StateHolder.LogPath = null;
            }
        }

        [Fact]
        public void BordersGradedInDocumentOfFiveParagraphs()
        {
            string folder = Path.Combine(Path.GetTempPath(), "wordborders") + Path.DirectorySeparatorChar;
            StateHolder.DatabasePath = folder;
            MissingArgs.Overrides.Locked = false;
            Document document = NewDocument("a b c\r2\r3\r4\r5\r", 36425);
            foreach (int word in new[] { 2, 3 })
            {
                foreach (WdBorderType side in new[] { WdBorderType.wdBorderTop, WdBorderType.wdBorderBottom, WdBorderType.wdBorderLeft, WdBorderType.wdBorderRight })
                {
                    document.Paragraphs[1].Range.Words[word].Borders[side].Visible = true;
                }
            }
            document.SaveAs(folder + S(172243) + S(1476756));
            // Scored for the bordered words; the later paragraphs are missing, not read past the end.
            Run(1012, 1);
        }

        [Fact]
        public void TableRowsAndColumnsAsAdded()
        {
            string folder = Path.Combine(Path.GetTempPath(), "wordtable") + Path.DirectorySeparatorChar;
            StateHolder.DatabasePath = folder;
            StateHolder.OutputFolder = folder;
            StateHolder.State = Difficulty.PrinterStates.None;
            // The multi-document check (AppType 92) wants a first table of 5 rows and 2 columns.
            foreach (int[] size in new[] { new[] { 5, 2 }, new[] { 4, 3 } })
            {
                Document document = NewDocument("a\rb\rc\r");
                document.Tables.Add(document.Range(0, 0), size[0], size[1]);
                document.SaveAs(folder + S(258207));
                MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
                DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 11303 } };
                HandlerNinetyTwo.Run(11303);
                bool right = size[0] == 5;
                Assert.Equal(right, MaintenanceRunner.Records.Any(r => r.Step == 1316 && r.Passed));
                Assert.Equal(right, MaintenanceRunner.Records.Any(r => r.Step == 1317 && r.Passed));
            }
        }

        [Fact]
        public void MultiDocumentChecksFailADocumentOfTwoParagraphs()
        {
            // The checks of AppType 92 read paragraph 3: in a document of two, the checks they could
            // not reach fail (11300: its Word checks; 11303: the document as a whole, 1321).
            string folder = Path.Combine(Path.GetTempPath(), "wordtwoparagraphs") + Path.DirectorySeparatorChar;
            StateHolder.DatabasePath = folder;
            StateHolder.OutputFolder = folder;
            StateHolder.State = Difficulty.PrinterStates.None;
            StateHolder.Kind2 = "";
            ExcelHost.Application2 = null;
            Document document = NewDocument("a\r" + S(271741) + "\r");
            MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
            MissingArgs.ActiveDocument = document;
            HandlerNinetyTwo.Run(11300);
            foreach (int step in new[] { 4978, 4979, 4980 })
            {
                Assert.Contains(MaintenanceRunner.Records, r => r.Step == step && !r.Passed);
            }

            document.SaveAs(folder + S(258207));
            MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 11303 } };
            HandlerNinetyTwo.Run(11303);
            Assert.Contains(MaintenanceRunner.Records, r => r.Step == 1321 && !r.Passed);
        }

        // A late-bound project whose one component holds modules with the given code lines.
        private static void AddMacro(Document document, params string[][] codes)
        {
            LateBoundObject modules = new LateBoundObject();
            modules.Members[S(93794)] = codes.Length;
            for (int i = 0; i < codes.Length; i++)
            {
                string[] lines = codes[i];
                LateBoundObject code = new LateBoundObject();
                code.Members[S(329343)] = new Func<object, object, object>((name, kind) => 1);
                code.Members[S(329412)] = new Func<object, object, object>((name, kind) => lines.Length);
                code.Members[S(204063)] = new Func<int, int, object>((line, count) => lines[line - 1]);
                LateBoundObject module = new LateBoundObject();
                module.Members[S(134116)] = S(329324);
                module.Members[S(329370)] = code;
                modules.Items[i + 1] = module;
            }
            LateBoundObject component = new LateBoundObject();
            component.Members[S(134116)] = S(329284);
            component.Members[S(329299)] = modules;
            LateBoundObject components = new LateBoundObject();
            components.Members[S(93794)] = 1;
            components.Items[1] = component;
            LateBoundObject project = new LateBoundObject();
            project.Members[S(329256)] = components;
            document.LateBound[S(329277)] = project;
        }

        [Fact]
        public void InstalledFileAndMacroLines()
        {
            string folder = Path.Combine(Path.GetTempPath(), "wordmacro") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            File.WriteAllText(folder + S(324932), "");
            StateHolder.DatabasePath = folder;
            StateHolder.DocumentName = S(282810) + S(12);
            Document document = NewDocument("x\r");
            string[] lines = { S(329441), S(329472), S(329969) + S(329986), S(329969) + S(329986), S(330013), S(329956) };
            AddMacro(document, lines);
            AssertRecorded(Run(1033, 1), 2, "True");

            Document other = NewDocument("x\r");
            lines[5] = S(13);
            AddMacro(other, lines);
            Assert.False(Run(1033, 0).IsCompleted);
        }

        [Fact]
        public void MacroModulesUnderOptionScoredEachOnItsOwn()
        {
            StateHolder.DatabasePath = Path.Combine(Path.GetTempPath(), "wordmodules") + Path.DirectorySeparatorChar;
            StateHolder.DocumentName = S(15);
            string[] filler = Enumerable.Range(0, 100).Select(i => S(16)).ToArray();
            string[] whole = { S(329441), S(329472), S(329523), S(329684), S(329888), S(329956) };
            Document document = NewDocument("x\r");
            DocumentFormatChecker.CompactOutput = true;
            try
            {
                // A long module holding every part passes.
                AddMacro(document, whole.Concat(filler).ToArray());
                AssertRecorded(Run(1033, 1), 2, "False");

                // The parts are found only across two modules: the second module is read alone.
                AddMacro(document, new[] { S(16), S(16), S(16), S(329956), S(329684), S(329888) }, new[] { S(329441), S(329472), S(329523) });
                Assert.False(Run(1033, 0).IsCompleted);
                AddMacro(document, new[] { S(329441), S(16), S(16) }, new[] { S(329472), S(329523), S(329684), S(329888), S(329956) });
                Assert.False(Run(1033, 0).IsCompleted);
            }
            finally
            {
                DocumentFormatChecker.CompactOutput = false;
            }
        }

        [Fact]
        public void WorkbookWithEmptyNameCellGradedAndReported()
        {
            string folder = Path.Combine(Path.GetTempPath(), "wordworkbook") + Path.DirectorySeparatorChar;
            StateHolder.DatabasePath = folder;
            NewDocument("x\r");
            // B2 of the first sheet is left empty: no accepted name, so 0 is reported.
            new Microsoft.Office.Interop.Excel.ApplicationClass().Workbooks.Add().SaveAs(folder + S(1477377));
            AssertRecorded(Run(1001, 1), 0, "00");
        }

        [Fact]
        public void FooterOfOneFieldWhereTwoAreExpected()
        {
            string folder = Path.Combine(Path.GetTempPath(), "wordfooter") + Path.DirectorySeparatorChar;
            StateHolder.BasePath2 = folder;
            StateHolder.Kind2 = "";
            StateHolder.IsBatch = false;
            MissingArgs.Overrides.Locked = false;
            Document document = NewDocument("x\r");
            StateHolder.ChartType = 0x2711;
            try
            {
                document.Sections[1].get_Headers(WdHeaderFooterIndex.wdHeaderFooterPrimary).Range.Text = S(0x174f49);
                Range footer = document.Sections[1].get_Footers(WdHeaderFooterIndex.wdHeaderFooterPrimary).Range;
                footer.Fields.Add(footer, null, S(0x1649ce));
                document.SaveAs(folder + S(0x2a0d3) + S(0x3f973));
                // The header scores; the footer lacks its second field.
                Run(1014, 1);

                footer.Fields.Add(footer, null, S(0x1649dc));
                Run(1014, 2);
            }
            finally
            {
                StateHolder.ChartType = 0;
            }
        }

        [Fact]
        public void PasswordDocumentReopensWithPassword()
        {
            Document document = NewDocument("x\r");
            document.Password = "notandy";
            document.SaveAs(Path.Combine(Path.GetTempPath(), S(14)));
            AssertRecorded(Run(1025, 1), 2, "False");
            Assert.Same(document, MissingArgs.ActiveDocument);

            NewDocument("x\r");
            Assert.False(Run(1025, 0).IsCompleted);
        }

        [Fact]
        public void MultiDocumentChecksInBatchFailWhenNothingIsOpen()
        {
            // 11300 as ProcessEntry runs it in batch: the holders let go of, and no Word or Excel runs
            // (a new one of each is taken, with nothing open), so each of its eight checks fails and the
            // entry's maximum is not submitted.
            StateHolder.OutputFolder = Path.Combine(Path.GetTempPath(), "wordnone") + Path.DirectorySeparatorChar;
            StateHolder.ResultIndex = 0;
            StateHolder.Kind2 = "";
            StateHolder.IsBatch = true;
            MaintenanceRunner.CloseApplications();
            MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 11300, Points = new[] { 8 } } };
            try
            {
                Assert.Equal(0, HandlerNinetyTwo.Run(11300));
                Assert.False(DynamicBinder.Entries[0].IsCompleted);
                for (int step = 4977; step <= 4984; step++)
                {
                    Assert.Contains(MaintenanceRunner.Records, r => r.Step == step && !r.Passed);
                }
            }
            finally
            {
                StateHolder.IsBatch = false;
            }
        }
    }
}
