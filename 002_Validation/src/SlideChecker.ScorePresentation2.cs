/*
 * Grades one PowerPoint exercise through COM interop and returns how many checks passed. It first
 * looks for a matching print job. It then makes sure PowerPoint is running with the exercise file
 * open, closes open presentations up to the first whose name matches, and takes the active
 * presentation as the object most checks read. Each check sits in its own try/catch, so a missing
 * slide, shape, file or null reference only costs that one point. Each pass adds to score and
 * records a finding id through Diagnostics2.FindingRecorder. The package-XML check quits
 * PowerPoint, so it has to come after every COM check, and ResultReporter.Report decides at the
 * end whether a stored score replaces the computed one.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
namespace Validation
{
    internal partial class SlideChecker
    {
        /// <summary>
        /// taskIndex is passed unchanged to every Record call and to ResultReporter.Report. The
        /// return value is either the computed count or, when Report returns true, the Score of the
        /// stored entry at StateHolder.ResultIndex.
        /// </summary>
        public static int ScorePresentation2(int taskIndex)
        {
            // printed is set only when the print-job check passes, and it decides whether
            // PrintDocument is called before the final return. textMatches carries state from the
            // slide 5 case to the slide 6 case inside the slide loop, so slide 5 has to be visited
            // before slide 6.
            bool printed = false; int score = 0; int textMatches = 0;
            try
            {
                // Refresh must run before Config.Status is read, because the job lookup below depends
                // on the state it fills in.
                PrintJob.Refresh();
                // When Status is anything other than 1, the print check is skipped and printed
                // stays false, so the fallback print at the end will run unless Report returns
                // early.
                if (PrintJob.Config.Status == 1)
                {
                    // The two Find calls differ only in their third argument, and a match on
                    // either one scores finding 22. The || short-circuits, so the second lookup
                    // runs only when the first returns false.
                    if (PrintJob.Find(StringTable.Decode(92486), StringTable.Decode(1196269), StringTable.Decode(488081), ""
                    , StringTable.Decode(1196878), StringTable.Decode(1196887)) || PrintJob.Find(StringTable.Decode(92486), StringTable.Decode(1196269), StringTable.Decode(331080), ""
                    , StringTable.Decode(1196878), StringTable.Decode(1196887)))
                    {
                        score++; Diagnostics2.FindingRecorder.Record(taskIndex, (22), (true)); printed = true;
                    }
                }
            }
            catch { }
            // PowerPoint is restarted when no application object exists or it has no open
            // presentations. Two processes are closed first, then PowerPoint is launched and the
            // exercise file is opened editable, titled and with a window, in that order of Open
            // arguments.
            try
            {
                if ((SlideColorizer.PowerPointApp == null) || (((Microsoft.Office.Interop.PowerPoint._Application)SlideColorizer.PowerPointApp).Presentations.Count == 0))
                {
                    MaintenanceRunner.CloseProcess(StringTable.Decode(714049));
                    MaintenanceRunner.CloseProcess(StringTable.Decode(338012));
                    SlideColorizer.LaunchPowerPoint();
                    SlideColorizer.ActivePresentation = ((Microsoft.Office.Interop.PowerPoint._Application)SlideColorizer.PowerPointApp).Presentations.Open((StateHolder.DatabasePath + StringTable.Decode(1192638)), Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
                }
            }
            catch
            {
                // If the availability test or the restart above throws, the same restart is tried
                // once more. A second failure is swallowed, and later checks then fail one by one
                // through their own catches.
                try
                {
                    MaintenanceRunner.CloseProcess(StringTable.Decode(714049));
                    MaintenanceRunner.CloseProcess(StringTable.Decode(338012));
                    SlideColorizer.LaunchPowerPoint();
                    SlideColorizer.ActivePresentation = ((Microsoft.Office.Interop.PowerPoint._Application)SlideColorizer.PowerPointApp).Presentations.Open((StateHolder.DatabasePath + StringTable.Decode(1192638)), Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
                }
                catch { }
            }
            try
            {
            // Open presentations are closed in turn until the first one whose lower-cased name
            // contains the marker. That one is saved and the loop stops, so presentations listed
            // after it stay open. Any exception here ends the loop without affecting the score.
            foreach (Microsoft.Office.Interop.PowerPoint.Presentation openPresentation in ((Microsoft.Office.Interop.PowerPoint._Application)SlideColorizer.PowerPointApp).Presentations)
            {
                if (!openPresentation.Name.ToLower().Contains(StringTable.Decode(115618)))
                {
                    openPresentation.Close();
                }
                else
                {
                    openPresentation.Save();
                    break;
                }
            }
            }
            catch
            { }
            // presentation stays null if reading ActivePresentation throws. Every later check that
            // dereferences it then throws into its own catch and scores nothing.
            Microsoft.Office.Interop.PowerPoint.Presentation presentation = null;
            try
            {
                presentation = ((Microsoft.Office.Interop.PowerPoint._Application)SlideColorizer.PowerPointApp).ActivePresentation;
            }
            catch
            { }
            try
            {
                // Interop Slides and Shapes collections are 1-based. Slide 2 must hold exactly
                // five shapes, and the fifth must be an ink comment with Left strictly between 260
                // and 280 points and Top strictly between 120 and 130. For example, Left 270 and
                // Top 125 pass, while Left 280 fails.
                if ((presentation.Slides[2].Shapes.Count == 5) && (presentation.Slides[2].Shapes[5].Type == Microsoft.Office.Core.MsoShapeType.msoInkComment) && (presentation.Slides[2].Shapes[5].Left > 260f) && (presentation.Slides[2].Shapes[5].Left < 280f) && (presentation.Slides[2].Shapes[5].Top > 120f) && (presentation.Slides[2].Shapes[5].Top < 130f))
                {
                    score++; Diagnostics2.FindingRecorder.Record(taskIndex, (29), (true));
                }
            }
            catch
            {
            }
            try
            {
                // FileInfo.Length throws FileNotFoundException when the file is absent, so a
                // missing file simply loses finding 27. The file has to be larger than 1,900,000
                // bytes.
                FileInfo fileInfo = new FileInfo(StateHolder.DatabasePath + StringTable.Decode(1192638));
                if ((fileInfo.Length) > (1900000L))
                {
                    score++; Diagnostics2.FindingRecorder.Record(taskIndex, (27), (true));
                }
            }
            catch
            { }
            try
            {
                // The settings file is optional. When it exists, the test is a substring search of
                // the whole InnerXml, so the marker may appear in an element name, an attribute or
                // text. Malformed XML throws in LoadXml and is swallowed by the inner catch.
                if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1196278)))
                {
                    System.Xml.XmlDocument settingsXml = new System.Xml.XmlDocument();
                    try
                    {
                        settingsXml.LoadXml(File.ReadAllText(StateHolder.DatabasePath + StringTable.Decode(1196278)));
                        if (settingsXml.InnerXml.ToString().Contains(StringTable.Decode(1196337)))
                        {
                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (24), (true));
                        }
                    }
                    catch { }
                }
            }
            catch
            { }
            try
            {
                // Finding 25 can pass in two ways. Either the active presentation is itself the
                // copy at that exact path (an ordinal, case-sensitive string compare) with at
                // least nine slides, or the copy is opened separately and counted.
                if ((presentation.FullName == (StateHolder.DatabasePath + StringTable.Decode(1196370))) && (presentation.Slides.Count >= 9))
                {
                    score++; Diagnostics2.FindingRecorder.Record(taskIndex, (25), (true));
                }
                else
                {
                    try
                    {
                        // The copy is opened editable with a window, checked for nine or more
                        // slides, and then closed. If Open throws, for example because the file is
                        // missing, nothing was opened and the point is lost.
                        Microsoft.Office.Interop.PowerPoint.Presentation savedCopy = ((Microsoft.Office.Interop.PowerPoint._Application)SlideColorizer.PowerPointApp).Presentations.Open((StateHolder.DatabasePath + StringTable.Decode(1196370)), Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
                        if (savedCopy.Slides.Count >= 9)
                        {
                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (25), (true));
                        }
                        savedCopy.Close();
                    }
                    catch { }
                }
            }
            catch
            { }
            try
            {
                // Every level of this nesting has to hold for finding 23. There is one folder and
                // one file, then the pair of existence tests, and finally two either-or tests, one
                // on folders and one on files.
                if (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(1196407)))
                {
                    if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1196454)))
                    {
                        if ((File.Exists(StateHolder.DatabasePath + StringTable.Decode(1196525))) && (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1196525))))
                        {
                            if ((Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(1196596))) || (Directory.Exists(StateHolder.DatabasePath + StringTable.Decode(1196681))))
                            {
                                if ((File.Exists(StateHolder.DatabasePath + StringTable.Decode(1196768))) || (File.Exists(StateHolder.DatabasePath + StringTable.Decode(1196900))))
                                {
                                    score++; Diagnostics2.FindingRecorder.Record(taskIndex, (23), (true));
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
                // This reads the text of the second shape on slide 1's notes page and passes when
                // it is empty. If that shape is missing or has no text frame, the access throws
                // and the point is lost.
                if (presentation.Slides[1].NotesPage[1].Shapes[2].TextFrame.TextRange.Text == "")
                {
                    score++; Diagnostics2.FindingRecorder.Record(taskIndex, (21), (true));
                }
            }
            catch
            {
            }
            try
            {
                // GetProperty is called once for each comparison with the same property name, and
                // either of two values is accepted. A null result throws on ToString and is
                // caught.
                if ((MaintenanceRunner.GetProperty(presentation, StringTable.Decode(1197036)).ToString() == StringTable.Decode(1197049)) || (MaintenanceRunner.GetProperty(presentation, StringTable.Decode(1197036)).ToString() == StringTable.Decode(1197070)))
                {
                    score++; Diagnostics2.FindingRecorder.Record(taskIndex, (20), (true));
                }
            }
            catch
            { }
            try
            {
                // SectionProperties indices are 1-based. The second section must start at slide 3
                // and carry the same decoded name used as the first print-lookup argument and in
                // the layout check below.
                if ((presentation.SectionProperties.FirstSlide(2) == 3) && (presentation.SectionProperties.Name(2) == StringTable.Decode(92486)))
                {
                    score++; Diagnostics2.FindingRecorder.Record(taskIndex, (28), (true));
                }
            }
            catch
            { }
            try
            {
                // The loop walks the slide master's custom layouts, and break stops at the first
                // name match, so finding 2 is recorded at most once.
                foreach (Microsoft.Office.Interop.PowerPoint.CustomLayout layout in presentation.SlideMaster.CustomLayouts)
                {
                    if (layout.Name == StringTable.Decode(92486))
                    {
                        score++; Diagnostics2.FindingRecorder.Record(taskIndex, (2), (true)); break;
                    }
                }
            }
            catch
            { }
            try
            {
                // The footer text is read from the notes master rather than from the slide master,
                // and it must equal the decoded string exactly.
                if (presentation.NotesMaster.HeadersFooters.Footer.Text == StringTable.Decode(531757))
                {
                    score++; Diagnostics2.FindingRecorder.Record(taskIndex, (3), (true));
                }
            }
            catch
            { }
            try
            {
                // Each slide is dispatched by its current SlideIndex, and indices with no case are
                // skipped. The per-slide try keeps one slide's failure from ending the loop.
                // Because the cases key on position, inserting or deleting a slide shifts which
                // checks run on which content.
                foreach (Microsoft.Office.Interop.PowerPoint.Slide slide in presentation.Slides)
                {
                    try
                    {
                        switch (slide.SlideIndex)
                        {
                            case (1):
                                {
                                    try
                                    {
                                        // Shape 1 on slide 1 passes only when its animation flag
                                        // is msoFalse.
                                        if (slide.Shapes[1].AnimationSettings.Animate == Microsoft.Office.Core.MsoTriState.msoFalse)
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (4), (true));
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        // CropBottom must be within 3 points of 33, exclusive. A
                                        // value of 31 gives |31-33| = 2 and passes, while 36 gives
                                        // 3 and fails.
                                        if (Math.Abs(slide.Shapes[4].PictureFormat.CropBottom - 33f) < 3f)
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (5), (true));
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            case (4):
                                {
                                    try
                                    {
                                        // IndentLevel is read from the paragraph range starting at
                                        // paragraph 1 of shape 2 and must equal 1.
                                        if (slide.Shapes[2].TextFrame2.TextRange.Paragraphs[1, -1].ParagraphFormat.IndentLevel == 1)
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (6), (true));
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        // Shape 2 needs exactly three columns, with spacing
                                        // strictly between 21 and 35 points. For example, 22
                                        // passes and 35 fails.
                                        if ((slide.Shapes[2].TextFrame2.Column.Number == 3) && (Math.Abs(slide.Shapes[2].TextFrame2.Column.Spacing - 28f) < 7f))
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (7), (true));
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        // The first comment must contain the marker and sit beside
                                        // shape 5. Its Top must be within 5 points of the shape's
                                        // Top, and its Left within 5 points of the shape's right
                                        // edge (Left plus Width). With Left 100 and Width 200, the
                                        // comment's Left must fall strictly between 295 and 305.
                                        // Shape 3 is tried with the same rule when shape 5 does
                                        // not line up.
                                        if (slide.Comments[1].Text.Contains(StringTable.Decode(1197091)))
                                        {
                                            if ((Math.Abs(slide.Comments[1].Top - slide.Shapes[5].Top) < 5f) && (Math.Abs(slide.Comments[1].Left - slide.Shapes[5].Left - slide.Shapes[5].Width) < 5f))
                                            {
                                                score++; Diagnostics2.FindingRecorder.Record(taskIndex, (8), (true));
                                            }
                                            else
                                            {
                                                if ((Math.Abs(slide.Comments[1].Top - slide.Shapes[3].Top) < 5f) && (Math.Abs(slide.Comments[1].Left - slide.Shapes[3].Left - slide.Shapes[3].Width) < 5f))
                                                {
                                                    score++; Diagnostics2.FindingRecorder.Record(taskIndex, (8), (true));
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            case (5):
                                {
                                    try
                                    {
                                        // Shape 1 needs a textured fill whose transparency,
                                        // texture scales and offsets all compare with exact
                                        // equality against 0.55, 1, 1, 0 and 0.
                                        if ((slide.Shapes[1].Fill.Type == Microsoft.Office.Core.MsoFillType.msoFillTextured) && (slide.Shapes[1].Fill.Transparency == 0.55f) && (slide.Shapes[1].Fill.TextureVerticalScale == 1f) && (slide.Shapes[1].Fill.TextureHorizontalScale == 1f) && (slide.Shapes[1].Fill.TextureOffsetX == 0f) && (slide.Shapes[1].Fill.TextureOffsetY == 0f))
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (9), (true));
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        // Nothing is scored here. A match only raises textMatches,
                                        // which the slide 6 case requires to be exactly 1.
                                        if ((slide.Shapes[4].TextFrame.TextRange.Text.Contains(StringTable.Decode(1197104))) || (slide.Shapes[4].TextFrame.TextRange.Text.Contains(StringTable.Decode(1197113))))
                                        {
                                            textMatches++;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            case (6):
                                {
                                    try
                                    {
                                        // SmartArt in shape 7 alone is not enough for finding 1.
                                        // If slide 5 is absent or its text check failed,
                                        // textMatches is still 0 and this check fails.
                                        if ((slide.Shapes[7].HasSmartArt == Microsoft.Office.Core.MsoTriState.msoTrue) && (textMatches == 1))
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (1), (true));
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            case (7):
                                {
                                    try
                                    {
                                        // The table in shape 2 needs 3 rows, 2 columns and one of
                                        // two style names. Its height must be strictly between 276
                                        // and 290 and its width strictly between 417 and 433. Rows
                                        // 1 and 2 must differ in height by under 2 points, and the
                                        // cell in row 2, column 1 must have downward text
                                        // orientation.
                                        if ((slide.Shapes[2].Table.Rows.Count == 3) && (slide.Shapes[2].Table.Columns.Count == 2) && ((slide.Shapes[2].Table.Style.Name == StringTable.Decode(317366)) || (slide.Shapes[2].Table.Style.Name == StringTable.Decode(1197122))) && (Math.Abs(slide.Shapes[2].Height - 283f) < 7f) && (Math.Abs(slide.Shapes[2].Width - 425f) < 8f) && (Math.Abs(slide.Shapes[2].Table.Rows[1].Height - slide.Shapes[2].Table.Rows[2].Height) < 2f) && (slide.Shapes[2].Table.Rows[2].Cells[1].Shape.TextFrame2.Orientation == Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationDownward))
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (10), (true));
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            case (8):
                                {
                                    try
                                    {
                                        // The fill colour is accepted on shape 4 or shape 2, so
                                        // the check passes whichever of the two holds the shape.
                                        if ((slide.Shapes[4].Fill.ForeColor.RGB == 255) || (slide.Shapes[2].Fill.ForeColor.RGB == 255))
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (11), (true));
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        // If shape 4 has no chart, reading Chart throws and the
                                        // catch retries on shape 2. If shape 4 has a chart of
                                        // another type, nothing throws, so shape 2 is never tried.
                                        if (slide.Shapes[4].Chart.ChartType == Microsoft.Office.Core.XlChartType.xl3DLine)
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (12), (true));
                                        }
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            if (slide.Shapes[2].Chart.ChartType == Microsoft.Office.Core.XlChartType.xl3DLine)
                                            {
                                                score++; Diagnostics2.FindingRecorder.Record(taskIndex, (12), (true));
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    try
                                    {
                                        // Axes(2) and Axes(3) are the value and series axes, by
                                        // the Office axis-type numbering. The value axis must run
                                        // from 37500 to 43000 in steps of 1000, with an empty
                                        // chart title and a series axis narrower than 20. The same
                                        // shape-4-then-shape-2 fallback applies as for the chart
                                        // type.
                                        Microsoft.Office.Interop.PowerPoint.Axis valueAxis = (Microsoft.Office.Interop.PowerPoint.Axis)slide.Shapes[4].Chart.Axes(2, Microsoft.Office.Interop.PowerPoint.XlAxisGroup.xlPrimary);
                                        Microsoft.Office.Interop.PowerPoint.Axis seriesAxis = (Microsoft.Office.Interop.PowerPoint.Axis)slide.Shapes[4].Chart.Axes(3, Microsoft.Office.Interop.PowerPoint.XlAxisGroup.xlPrimary);
                                        if ((slide.Shapes[4].Chart.Title == "") && (seriesAxis.Width < 20d) && (valueAxis.MinimumScale == 37500d) && (valueAxis.MaximumScale == 43000d) && (valueAxis.MajorUnit == 1000d))
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (13), (true));
                                        }
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            Microsoft.Office.Interop.PowerPoint.Axis valueAxis = (Microsoft.Office.Interop.PowerPoint.Axis)slide.Shapes[2].Chart.Axes(2, Microsoft.Office.Interop.PowerPoint.XlAxisGroup.xlPrimary);
                                            Microsoft.Office.Interop.PowerPoint.Axis seriesAxis = (Microsoft.Office.Interop.PowerPoint.Axis)slide.Shapes[2].Chart.Axes(3, Microsoft.Office.Interop.PowerPoint.XlAxisGroup.xlPrimary);
                                            if ((slide.Shapes[2].Chart.Title == "") && (seriesAxis.Width < 20d) && (valueAxis.MinimumScale == 37500d) && (valueAxis.MaximumScale == 43000d) && (valueAxis.MajorUnit == 1000d))
                                            {
                                                score++; Diagnostics2.FindingRecorder.Record(taskIndex, (13), (true));
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    break;
                                }
                            case (9):
                                {
                                    try
                                    {
                                        // SeriesCollection(Type.Missing) returns the whole
                                        // collection. The first four points of series 1 must carry
                                        // these fill colours in this order, so reordering the
                                        // points breaks the match.
                                        Microsoft.Office.Interop.PowerPoint.SeriesCollection seriesList = (Microsoft.Office.Interop.PowerPoint.SeriesCollection)slide.Shapes[2].Chart.SeriesCollection(Type.Missing);
                                        if ((((Microsoft.Office.Interop.PowerPoint.Point)seriesList.Item(1).Points(1)).Format.Fill.ForeColor.RGB == 12611584) && (((Microsoft.Office.Interop.PowerPoint.Point)seriesList.Item(1).Points(2)).Format.Fill.ForeColor.RGB == 5287936) && (((Microsoft.Office.Interop.PowerPoint.Point)seriesList.Item(1).Points(3)).Format.Fill.ForeColor.RGB == 49407) && (((Microsoft.Office.Interop.PowerPoint.Point)seriesList.Item(1).Points(4)).Format.Fill.ForeColor.RGB == 255))
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (14), (true));
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        // Either caption is accepted, and one of the two values is
                                        // also used as the alternate third argument of the
                                        // print-job lookup.
                                        if ((slide.Shapes[2].Chart.ChartTitle.Caption == StringTable.Decode(331048)) || (slide.Shapes[2].Chart.ChartTitle.Caption == StringTable.Decode(331080)))
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (15), (true));
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        Microsoft.Office.Interop.PowerPoint.SeriesCollection seriesList = (Microsoft.Office.Interop.PowerPoint.SeriesCollection)slide.Shapes[2].Chart.SeriesCollection(Type.Missing);
                                        // Only the first data label's position is tested, and it
                                        // must be centred, after HasDataLabels confirms that
                                        // labels exist.
                                        if (seriesList.Item(1).HasDataLabels && (((Microsoft.Office.Interop.PowerPoint.DataLabel)seriesList.Item(1).DataLabels(1)).Position == Microsoft.Office.Interop.PowerPoint.XlDataLabelPosition.xlLabelPositionCenter))
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (16), (true));
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            // Slides 10 and 11 run the same checks, so content that has moved
                            // between those two positions still gets graded.
                            case (10):
                            case (11):
                                {
                                    try
                                    {
                                        // The title shape's text must equal one of three strings,
                                        // with sentence 1 at 44 points and sentence 2 at 28
                                        // points, on a slide using the object layout.
                                        if (((slide.Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1197173)) || (slide.Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1197202)) || (slide.Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1197231))) && (slide.Shapes[1].TextFrame.TextRange.Sentences(1, -1).Font.Size == 44f) && (slide.Shapes[1].TextFrame.TextRange.Sentences(2, -1).Font.Size == 28f) && (slide.Layout == Microsoft.Office.Interop.PowerPoint.PpSlideLayout.ppLayoutObject))
                                        {
                                            score++; Diagnostics2.FindingRecorder.Record(taskIndex, (17), (true));
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    try
                                    {
                                        // When the title matches, finding 19 needs this slide to
                                        // be the last one. In an 11-slide deck slide 11 qualifies
                                        // and slide 10 does not. Any other title sends the check
                                        // to the chart scan instead.
                                        if (slide.Shapes[1].TextFrame.TextRange.Text == StringTable.Decode(1194522))
                                        {
                                            if (slide.SlideIndex == presentation.Slides.Count)
                                            {
                                                score++; Diagnostics2.FindingRecorder.Record(taskIndex, (19), (true));
                                            }
                                        }
                                        else
                                        {
                                            foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in slide.Shapes)
                                            {
                                                // The && short-circuits, so LinkFormat is read only
                                                // for shapes that hold a chart. A chart with no link
                                                // throws there, which ends the scan for this slide.
                                                if ((shape.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue) && (shape.LinkFormat.SourceFullName == (StateHolder.DatabasePath + StringTable.Decode(1195431))) && (shape.Chart.ChartType == Microsoft.Office.Core.XlChartType.xl3DBarClustered))
                                                {
                                                    score++; Diagnostics2.FindingRecorder.Record(taskIndex, (18), (true)); break;
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            try
            {
                // PrepareFolder runs first, then the folder is deleted recursively and recreated,
                // which leaves it empty. Failures in either step are ignored.
                string extractFolder = "";
                extractFolder = StateHolder.OutputFolder + StringTable.Decode(258113);
                MaintenanceRunner.PrepareFolder(extractFolder);
                try
                {
                    Directory.Delete(extractFolder, true);
                }
                catch { }
                try
                {
                    Directory.CreateDirectory(extractFolder);
                }
                catch
                { }
                System.Xml.XmlDocument slideXml = new System.Xml.XmlDocument();
                // This block closes the presentation and quits PowerPoint, so it has to follow
                // every COM check. If presentation is null, Close throws here and the whole XML
                // check is skipped with PowerPoint left running.
                presentation.Close();
                string presentationPath = StateHolder.DatabasePath + StringTable.Decode(1192638);
                ((Microsoft.Office.Interop.PowerPoint._Application)SlideColorizer.PowerPointApp).Quit();
                // A one-second pause and MemoryCleaner.Refresh both run before the package is
                // extracted from the saved presentation file.
                Thread.Sleep(1000);
                MemoryCleaner.Refresh();
                // Only when extraction succeeds is the given part loaded. The presence of at least
                // one element with the given tag scores finding 26.
                if (DynamicCallSites.ExtractPackage(presentationPath, extractFolder))
                {
                    slideXml.LoadXml(File.ReadAllText(extractFolder + StringTable.Decode(1197256)));
                    if (slideXml.GetElementsByTagName(StringTable.Decode(1197299)).Count > 0)
                    {
                        score++; Diagnostics2.FindingRecorder.Record(taskIndex, (26), (true));
                    }
                }
            }
            catch
            {
            }
            // When Report returns true, the stored entry's Score replaces the computed count and
            // the method returns at once, which also skips the fallback print below.
            if (ResultReporter.Report(taskIndex, score, score.ToString()))
            {
                score = DynamicBinder.Entries[StateHolder.ResultIndex].Score;
                return (score);
            }
            // The fallback print runs only when the print-job check never passed. It passes
            // MissingArgs placeholders by ref as the two optional arguments.
            if (printed == false)
            {
                object printArg1 = MissingArgs.First;
                object printArg2 = MissingArgs.Second;
                MaintenanceRunner.PrintDocument(ref printArg1, ref printArg2, "", 0, false, false);
            }
            return (score);
        }
    }
}
