using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Xunit;

namespace Validation.Tests
{
    // Each test fills a PowerPoint stand-in, runs an entry through SlideColorizer.Run and reads what
    // was recorded on the entry being graded.
    public class SlideCheckerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pp-" + Guid.NewGuid().ToString("N"));

        public SlideCheckerTests()
        {
            Directory.CreateDirectory(folder);
            StateHolder.OutputFolder = folder + Path.DirectorySeparatorChar;
            StateHolder.ResultIndex = 0;
            StateHolder.AccessVersion = StringTable.Decode(1986);
            StateHolder.ChartType = 0;
            SlideChecker.SlideCheckEnabled = false;
            SlideChecker.ShapeCheckEnabled = false;
            SlideChecker.ExportCheckEnabled = false;
            SlideColorizer.ActivePresentation = null;
            SlideColorizer.FirstPresentation = null;
            SlideColorizer.Presentation = null;
            SlideColorizer.PowerPointPresentation = null;
            SlideColorizer.PowerPointPresentationCheck = null;
            SlideColorizer.PowerPointApp = new ApplicationClass();
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch { }
        }

        // An open presentation in the running stand-in, with count empty slides.
        private static Presentation Open(int slides)
        {
            Presentation presentation = new Presentation();
            for (int i = 0; i < slides; i++) presentation.Slides.Add();
            SlideColorizer.PowerPointApp.Presentations.Attach(presentation);
            return presentation;
        }

        private static Shape Placeholder(string text)
        {
            Shape shape = new Shape { Type = MsoShapeType.msoPlaceholder };
            shape.TextFrame.TextRange.Text = text;
            return shape;
        }

        private static DynamicBinder.Answer Run(int entryId, int returned)
        {
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = entryId } };
            Assert.Equal(returned, SlideColorizer.Run(entryId));
            return DynamicBinder.Entries[0];
        }

        private static void AssertRecorded(DynamicBinder.Answer entry, int score, string result)
        {
            Assert.True(entry.IsCompleted);
            Assert.Equal(score, entry.Score);
            Assert.Equal(result, entry.Result);
        }

        // Slide 2 of the candidate's deck: a title and a button text in two placeholders.
        private static Presentation PlaceholderDeck(string buttonText)
        {
            Presentation candidate = Open(2);
            candidate.Slides[2].Shapes.Add(Placeholder(StringTable.Decode(178340)));
            candidate.Slides[2].Shapes.Add(Placeholder(buttonText));
            SlideColorizer.PowerPointPresentationCheck = new Presentation();
            return candidate;
        }

        [Fact]
        public void Placeholders_with_the_expected_texts_score_one()
        {
            PlaceholderDeck(" " + StringTable.Decode(1171767).ToUpper() + " ");
            AssertRecorded(Run(4000, 1), 1, "10");
        }

        [Fact]
        public void Placeholders_with_another_button_text_score_zero()
        {
            PlaceholderDeck(StringTable.Decode(1171818));
            AssertRecorded(Run(4000, 1), 0, "8");
        }

        [Fact]
        public void Without_a_reference_presentation_nothing_is_recorded()
        {
            PlaceholderDeck(StringTable.Decode(1171767));
            SlideColorizer.PowerPointPresentationCheck = null;
            Assert.False(Run(4000, 0).IsCompleted);
        }

        [Fact]
        public void The_other_open_presentation_is_graded_as_the_reference()
        {
            // A two-slide reference opened beside the candidate's thirteen slides: its slide 2 is graded.
            StateHolder.ChartType = 10000;
            foreach (string button in new[] { StringTable.Decode(1171767), StringTable.Decode(1171818) })
            {
                SlideColorizer.PowerPointPresentation = SlideColorizer.PowerPointPresentationCheck = null;
                SlideColorizer.PowerPointApp = new ApplicationClass();
                Presentation reference = Open(2);
                reference.Slides[2].Shapes.Add(Placeholder(StringTable.Decode(178340)));
                reference.Slides[2].Shapes.Add(Placeholder(button));
                Open(13);
                bool right = button == StringTable.Decode(1171767);
                AssertRecorded(Run(4000, 1), right ? 1 : 0, right ? "10" : "8");
            }
        }

        // Slide 1's second shape: a SmartArt diagram with one top node and these child nodes.
        private static void SmartArtDeck(string topText, params MsoSmartArtNodeType[] children)
        {
            Presentation presentation = Open(1);
            presentation.Slides[1].Shapes.Add(new Shape());
            SmartArt art = new SmartArt();
            SmartArtNode top = art.Nodes.Add(new SmartArtNode(topText));
            foreach (MsoSmartArtNodeType type in children) top.AddNode("", type);
            presentation.Slides[1].Shapes.Add(new Shape { SmartArt = art });
            StateHolder.AccessVersion = StringTable.Decode(17179);
            SlideChecker.SlideCheckEnabled = true;
        }

        [Fact]
        public void SmartArt_with_four_default_nodes_under_the_top_text_scores_two()
        {
            var defaultType = MsoSmartArtNodeType.msoSmartArtNodeTypeDefault;
            SmartArtDeck(StringTable.Decode(651369), defaultType, defaultType, defaultType, defaultType);
            AssertRecorded(Run(4010, 1), 2, "32");
        }

        [Fact]
        public void SmartArt_with_an_assistant_among_four_nodes_scores_four()
        {
            var defaultType = MsoSmartArtNodeType.msoSmartArtNodeTypeDefault;
            SmartArtDeck(StringTable.Decode(651369), defaultType, MsoSmartArtNodeType.msoSmartArtNodeTypeAssistant, defaultType, defaultType);
            AssertRecorded(Run(4010, 1), 4, "64");
        }

        [Fact]
        public void SmartArt_with_another_top_text_scores_zero()
        {
            var defaultType = MsoSmartArtNodeType.msoSmartArtNodeTypeDefault;
            SmartArtDeck(StringTable.Decode(660793), defaultType, defaultType, defaultType, defaultType);
            AssertRecorded(Run(4010, 1), 0, "0");
        }

        // Slide 1 with four shapes; the fourth carries the shadow.
        private static Presentation ShadowDeck(MsoShadowType shadow)
        {
            Presentation presentation = Open(1);
            for (int i = 1; i <= 3; i++) presentation.Slides[1].Shapes.Add(new Shape());
            Shape star = presentation.Slides[1].Shapes.Add(new Shape());
            star.Shadow.Type = shadow;
            SlideColorizer.Presentation = presentation;
            StateHolder.AccessVersion = StringTable.Decode(17179);
            return presentation;
        }

        [Fact]
        public void Shape_with_the_expected_shadow_scores_one()
        {
            ShadowDeck(MsoShadowType.msoShadow10);
            AssertRecorded(Run(4004, 1), 1, "3");
        }

        [Fact]
        public void Shape_with_another_shadow_scores_zero()
        {
            ShadowDeck(MsoShadowType.msoShadow41);
            AssertRecorded(Run(4004, 1), 0, "2");
        }

        // The saved file of the deck (any package), and the XML part the check reads from it.
        private void SavedDeck(string lastValue)
        {
            Presentation presentation = ShadowDeck(MsoShadowType.msoShadow41);
            SlideChecker.SlideCheckEnabled = true;
            presentation.FullName = Path.Combine(folder, "deck.pptx");
            using (ZipArchive zip = ZipFile.Open(presentation.FullName, ZipArchiveMode.Create))
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry("content.xml").Open()))
                    writer.Write("<root/>");
            string D(int id) => StringTable.Decode(id);
            string xml = "<" + D(1162170) + "><" + D(1162213) + ">"
                + "<" + D(1162222) + " " + D(369209) + "='" + D(1164747) + "'/>"
                + "<" + D(1164790) + " " + D(1164851) + "='" + D(1164866) + "' " + D(1164877) + "='" + D(1164886) + "' "
                + D(1899) + "='" + D(1164897) + "' " + D(1164914) + "='" + D(1164923) + "' " + D(1164926) + "='" + D(16172) + "'/>"
                + "<" + D(1164951) + " " + D(360770) + "='" + D(22448) + "'/>"
                + "<" + D(1165032) + " " + D(360770) + "='" + lastValue + "'/>"
                + "</" + D(1162213) + "></" + D(1162170) + ">";
            File.WriteAllText(StateHolder.OutputFolder + D(258113) + D(1153960), xml);
        }

        [Fact]
        public void Saved_file_with_every_expected_value_scores_one()
        {
            SavedDeck(StringTable.Decode(1165129));
            AssertRecorded(Run(4004, 1), 1, "3");
            Assert.Equal(1, DynamicCallSites.Batch.Status);
        }

        [Fact]
        public void Saved_file_with_one_value_wrong_records_nothing()
        {
            SavedDeck(StringTable.Decode(22448));
            Assert.False(Run(4004, 0).IsCompleted);
        }

        // Slide 1's second shape, animated on click with the given entry effect.
        private static void AnimatedDeck(PpEntryEffect effect)
        {
            Presentation presentation = Open(1);
            presentation.Slides[1].Shapes.Add(new Shape());
            Shape shape = presentation.Slides[1].Shapes.Add(new Shape());
            shape.AnimationSettings.Animate = MsoTriState.msoTrue;
            shape.AnimationSettings.EntryEffect = effect;
            shape.AnimationSettings.AdvanceMode = PpAdvanceMode.ppAdvanceOnClick;
            shape.AnimationSettings.TextLevelEffect = PpTextLevelEffect.ppAnimateByFirstLevel;
        }

        [Fact]
        public void Animation_flying_in_from_the_bottom_on_click_scores_one()
        {
            AnimatedDeck(PpEntryEffect.ppEffectFlyFromBottom);
            AssertRecorded(Run(4008, 1), 1, "1" + StringTable.Decode(1156328) + "1");
        }

        [Fact]
        public void Animation_with_another_effect_scores_zero()
        {
            AnimatedDeck(PpEntryEffect.ppEffectBlindsVertical);
            AssertRecorded(Run(4008, 1), 0, "0" + StringTable.Decode(1156328) + "0");
        }

        [Fact]
        public void An_id_without_a_check_gives_zero()
        {
            Open(1);
            Assert.False(Run(4100, 0).IsCompleted);
        }

        [Fact]
        public void Layout_whose_title_is_not_found_by_name_scores_zero()
        {
            // Slide 1's four placeholders are not arranged as asked, and none is named as the title.
            Presentation presentation = Open(1);
            for (int i = 0; i < 4; i++) presentation.Slides[1].Shapes.Add(Placeholder(""));
            AssertRecorded(Run(4003, 1), 0, "0");
        }

        [Fact]
        public void Web_saved_deck_with_its_slide_names_but_no_second_presentation_scores_zero()
        {
            Presentation presentation = Open(12);
            presentation.Slides[2].Name = StringTable.Decode(1171873);
            presentation.Slides[3].Name = StringTable.Decode(1171888);
            StateHolder.AccessVersion = StringTable.Decode(17179);
            SlideColorizer.SecondPresentation = null;
            AssertRecorded(Run(4007, 1), 0, "0");
        }

        // Runs the entry through SlideColorizer.Run and gives the findings it recorded.
        private Dictionary<int, bool> Findings(int entryId)
        {
            StateHolder.DatabasePath = folder + Path.DirectorySeparatorChar;
            Diagnostics2.FindingRecorder = new Diagnostics2();
            DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = entryId } };
            SlideColorizer.Run(entryId);
            Assert.True(DynamicBinder.Entries[0].IsCompleted);
            return Diagnostics2.FindingRecorder.Findings;
        }

        private static void TextShape(Slide slide, string text)
        {
            slide.Shapes.Add(new Shape()).TextFrame.TextRange.Text = text;
        }

        [Fact]
        public void Slides_in_the_order_of_the_named_show_score_the_show_order()
        {
            // PowerPoint gives the show's slide ids as a 1-based array.
            Presentation presentation = Open(4);
            int[] titles = { 92486, 1194404, 1194522 };
            for (int n = 1; n <= 3; n++) TextShape(presentation.Slides[n], StringTable.Decode(titles[n - 1]));
            TextShape(presentation.Slides[4], "");
            TextShape(presentation.Slides[4], StringTable.Decode(1194441));
            Array ids = Array.CreateInstance(typeof(int), new[] { 4 }, new[] { 1 });
            for (int n = 1; n <= 4; n++) ids.SetValue(presentation.Slides[n].SlideID, n);
            presentation.SlideShowSettings.NamedSlideShows.Add(new NamedSlideShow { Name = StringTable.Decode(92486), SlideIDs = ids });
            Assert.True(Findings(4022).ContainsKey(23));
        }

        [Fact]
        public void Slide_without_a_third_or_fifth_shape_still_scores_its_diagram_size()
        {
            Presentation presentation = new Presentation();
            Slide slide = presentation.Slides.Add();
            TextShape(slide, StringTable.Decode(1194404));
            slide.Shapes.Add(new Shape { Width = 227, Height = 227 });
            presentation.SaveAs(folder + Path.DirectorySeparatorChar + StringTable.Decode(1192638));
            Assert.True(Findings(4023).ContainsKey(19));
        }

        [Fact]
        public void Deck_without_a_title_master_scores_the_master_slide_number()
        {
            Presentation presentation = Open(1);
            presentation.Slides[1].Layout = PpSlideLayout.ppLayoutTitleOnly;
            presentation.Slides[1].HeadersFooters.SlideNumber.Visible = MsoTriState.msoTrue;
            presentation.SlideMaster.HeadersFooters.SlideNumber.Visible = MsoTriState.msoTrue;
            Assert.True(Findings(4021).ContainsKey(7));
        }

        [Fact]
        public void Slide_three_counts_its_text_boxes_without_the_title()
        {
            // 1129 asks for three text boxes on slide 3; its title is not one of them.
            foreach (int boxes in new[] { 2, 3 })
            {
                Presentation deck = new Presentation();
                for (int i = 0; i < 3; i++) deck.Slides.Add();
                deck.Slides[3].Shapes.Add(new Shape { Name = StringTable.Decode(118506) });
                for (int i = 0; i < boxes; i++) TextShape(deck.Slides[3], "");
                StateHolder.DatabasePath = folder + Path.DirectorySeparatorChar;
                string file = StateHolder.DatabasePath + StringTable.Decode(756431) + StringTable.Decode(1179244) + StringTable.Decode(260509);
                File.WriteAllText(file, "");
                deck.SaveAs(file);
                MaintenanceRunner.Records = new MaintenanceRunner.RecordSettings[1];
                SlideColorizer.PowerPointApp = new ApplicationClass();
                DynamicBinder.Entries = new[] { new DynamicBinder.Answer { Id = 4017 } };
                SlideColorizer.Run(4017);
                Assert.Equal(boxes == 3, MaintenanceRunner.Records.Single(r => r.Step == 1129).Passed);
            }
        }

        // Slide 3 holds a text box with the colour's name among others.
        private static Presentation ColourDeck(string text)
        {
            Presentation presentation = new Presentation();
            for (int i = 0; i < 3; i++) presentation.Slides.Add();
            presentation.Slides[3].Shapes.Add(new Shape());
            Shape word = presentation.Slides[3].Shapes.Add(new Shape());
            word.TextFrame.TextRange.Text = text;
            return presentation;
        }

        [Fact]
        public void Recolouring_paints_the_colour_word_with_the_returned_colour()
        {
            Presentation presentation = ColourDeck("Red");
            SlideColorizer.State = default(SlideColorizer.ColorState);
            SlideColorizer.State.IsPending = true;
            int colour = SlideColorizer.ApplyColorToSlide(3636, ref presentation);
            Assert.InRange(colour, 1, 10);
            Assert.Equal(colour, presentation.Slides[3].Shapes[2].TextFrame.TextRange.Font.Color.RGB);
            Assert.Equal(colour, SlideColorizer.State.Color);
            Assert.True(SlideColorizer.State.IsApplied);
            Assert.False(SlideColorizer.State.IsPending);
        }

        [Fact]
        public void Recolouring_leaves_a_slide_without_the_colour_word_alone()
        {
            Presentation presentation = ColourDeck("Red car");
            SlideColorizer.State = default(SlideColorizer.ColorState);
            SlideColorizer.State.IsPending = true;
            SlideColorizer.ApplyColorToSlide(3636, ref presentation);
            Assert.Equal(0, presentation.Slides[3].Shapes[2].TextFrame.TextRange.Font.Color.RGB);
            Assert.False(SlideColorizer.State.IsApplied);
            Assert.True(SlideColorizer.State.IsPending);
        }
    }
}
