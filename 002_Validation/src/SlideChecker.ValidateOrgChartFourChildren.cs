/*
 * Checks whether the first slide of the open PowerPoint presentation holds an org chart made of
 * one box with exactly four children that have no children of their own, and reports a pass
 * through ResultReporter. The first path inspects the live object model through SlideColorizer's
 * application and presentation, but only for two language prefixes. If that path does not return 1
 * and ShadowCheckEnabled is set, a second path saves, closes and quits PowerPoint, extracts the
 * saved file into a folder under StateHolder.OutputFolder and checks its markup through
 * DynamicCallSites. The method returns 1 only when a report call returns true, and 0 otherwise.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.IO;
using System.Threading;
using Application = Microsoft.Office.Interop.PowerPoint.Application;
using DateTime = System.DateTime;
using Environment = System.Environment;
using Exception = System.Exception;
using File = System.IO.File;

namespace Validation {
  internal partial class SlideChecker {
    /// <summary>
    /// When true, the save, extract and markup checks run whenever the object model path has not
    /// already returned 1, including when its report call returned false.
    /// </summary>
    private static bool ShadowCheckEnabled;
    public static int ValidateOrgChartFourChildren(int taskId) {
      var extractFolder = "";
      extractFolder = StateHolder.OutputFolder +
          StringTable.Decode(
            258113);
      // The folder is handed to PrepareFolder, then deleted with its contents and recreated, so
      // extraction starts from an empty folder; errors from the delete or the create are
      // swallowed, so a missing or locked folder does not stop the check.
      MaintenanceRunner.PrepareFolder(extractFolder);
      try {
        Directory.Delete(extractFolder, true);
      }catch {}
      try{
        Directory.CreateDirectory(extractFolder);
      }catch{}
	  // score starts at 0; detailValue is only assigned once every object model condition has
	  // held.
	  var score = 0;
      int detailValue;
      // Each nested condition below that fails falls through past the closing braces to the
      // ShadowCheckEnabled block rather than returning.
      if (((Application) SlideColorizer.PowerPointApp).Presentations.Count>0) {
        if (
          SlideColorizer.ActivePresentation !=null) {
          // Only the first two characters of the language setting are compared, against two
          // decoded values; any other language skips the object model checks entirely.
          if (MaintenanceRunner.Left(
                StateHolder.Language,2) ==
              StringTable.Decode(
                282810) ||
              MaintenanceRunner.
               Left(
                 StateHolder.
                  Language,
                 2) ==
              StringTable.Decode(
                324894)) {
            // COM collections are 1-based, so this is the second shape on the first slide; it must
            // be a placeholder before its PlaceholderFormat is read on the next test.
            if (((_Slide) ((_Presentation)
              SlideColorizer.
               ActivePresentation).Slides[1])
                .Shapes[2]
                .Type == MsoShapeType.msoPlaceholder
               )
            {
              if (((_Slide) ((_Presentation)
                SlideColorizer.
                 ActivePresentation).Slides[1])
                  .Shapes[2].
                 PlaceholderFormat.Type == PpPlaceholderType.ppPlaceholderOrgChart
                )
              {
                // HasDiagram is tested before Diagram is read, and the diagram type must also be
                // an org chart.
                if (((_Slide) ((_Presentation)
                  SlideColorizer.
                   ActivePresentation).Slides[1])
                    .Shapes[2]
                    .HasDiagram ==
                  MsoTriState.msoTrue)
                {
                  if (((_Slide) ((_Presentation)
                    SlideColorizer.
                     ActivePresentation).Slides[1])
                      .Shapes[2]
                      .Diagram.Type == MsoDiagramType.msoDiagramOrgChart) {
                    // Nodes counts every box in the diagram, so five means the top box plus four
                    // others.
                    if (((_Slide) ((_Presentation)
                      SlideColorizer.
                       ActivePresentation).Slides[1])
                        .Shapes[2]
                        .Diagram.Nodes.Count == 5)
                    {
                      // The top box text is lowercased and the decoded separator is removed before
                      // comparing, so case and that separator do not matter; the two text lines
                      // must still be two: PowerPoint ends a paragraph with "\r" and a line break
                      // with "\v", which is taken as "\r". Three accepted texts are tried in turn.
                      if (MaintenanceRunner.
                          Replace(((_Slide) ((
                                _Presentation)
                            SlideColorizer.
                             ActivePresentation).Slides[1])
                          .Shapes[2]
                          .Diagram.Nodes[1].TextShape.TextFrame.TextRange.Text.
                          ToString().ToLower().Replace("\v", "\r"),
                        StringTable.Decode(
                          20656), "", 1,
                        -1, 1) == (StringTable.Decode(1170860) + "\r" + StringTable.Decode(1170899)).ToLower() ||
                          (MaintenanceRunner.
                           Replace(((_Slide) ((
                                 _Presentation)
                             SlideColorizer.
                              ActivePresentation).Slides[1])
                           .Shapes[2]
                           .Diagram.Nodes[1].TextShape.TextFrame.TextRange.Text
                           .
                           ToString().ToLower().Replace("\v", "\r"),
                         StringTable.Decode(
                           20656), "", 1, -1,
                         1) ==
                          (StringTable.Decode(658847) + "\r" + StringTable.Decode(1170916))
                          .ToLower() ||
                          ((_Slide) ((_Presentation)
                           SlideColorizer.
                            ActivePresentation).Slides[1])
                          .Shapes[2]
                          .Diagram.Nodes[1].TextShape.TextFrame.TextRange.Text.
                          ToLower().Replace("\v", "\r")
                          .Replace(StringTable.Decode(
                               20656), "") ==
                          (StringTable.Decode(
                            660793) + "\r" + StringTable.Decode(1170935)).ToLower()))
                      {
                        // With five nodes in all, four children on node 1 and none on nodes 2 to 5
                        // leave one shape only: node 1 is the single parent and the other four
                        // hang directly beneath it.
                        if (((_Slide) ((_Presentation)
                          SlideColorizer.
                           ActivePresentation).Slides[1])
                            .Shapes[2]
                            .Diagram.Nodes[1].Children.Count == 4) {
                          if (((_Slide) ((_Presentation)
                            SlideColorizer.
                             ActivePresentation).Slides[1])
                              .Shapes[2]
                              .Diagram.Nodes[2].Children.Count == 0){
                            if (((_Slide) ((_Presentation)
                              SlideColorizer.
                               ActivePresentation).Slides[1])
                                .Shapes[2]
                                .Diagram.Nodes[3].Children.Count == 0)
                            {
                              if (((_Slide) ((_Presentation)
                                SlideColorizer.
                                 ActivePresentation).Slides[1])
                                  .Shapes[2]
                                  .Diagram.Nodes[4].Children.Count == 0)
                              {
                                if (((_Slide) ((_Presentation)
                                  SlideColorizer.
                                   ActivePresentation).Slides[1])
                                    .Shapes[2]
                                    .Diagram.Nodes[5].Children.Count == 0)
                                {
                                  // Nodes 2, 3 and 4 must each yield a next sibling, and nodes 5,
                                  // 4 and 3 a previous one, whose text can be read; if any call
                                  // throws, the empty catch skips the report and control falls
                                  // through to the ShadowCheckEnabled block.
                                  try {
                                    var nextOfSecond = ((_Slide) ((_Presentation)
                                      SlideColorizer.
                                       ActivePresentation)
                                      .
                                       Slides[1]).Shapes[2]
                                      .Diagram.Nodes[2].NextNode().TextShape.
                                      TextFrame.TextRange.Text;
                                    var nextOfThird = ((_Slide) ((_Presentation)
                                      SlideColorizer.
                                       ActivePresentation)
                                      .
                                       Slides[1]).Shapes[2]
                                      .Diagram.Nodes[3].NextNode().TextShape.
                                      TextFrame.TextRange.Text;
                                    var nextOfFourth = ((_Slide) ((_Presentation)
                                      SlideColorizer.
                                       ActivePresentation)
                                      .
                                       Slides[1]).Shapes[2]
                                      .Diagram.Nodes[4].NextNode().TextShape.
                                      TextFrame.TextRange.Text;
                                    var previousOfFifth = ((_Slide) ((_Presentation)
                                      SlideColorizer.
                                       ActivePresentation)
                                      .
                                       Slides[1]).Shapes[2]
                                      .Diagram.Nodes[5].PrevNode().TextShape.
                                      TextFrame.TextRange.Text;
                                    var previousOfFourth = ((_Slide) ((_Presentation)
                                      SlideColorizer.
                                       ActivePresentation)
                                      .
                                       Slides[1]).Shapes[2]
                                      .Diagram.Nodes[4].PrevNode().TextShape.
                                      TextFrame.TextRange.Text;
                                    var previousOfThird = ((_Slide) ((_Presentation)
                                      SlideColorizer.
                                       ActivePresentation)
                                      .
                                       Slides[1]).Shapes[2]
                                      .Diagram.Nodes[3].PrevNode().TextShape.
                                      TextFrame.TextRange.Text;
                                    // The detail passed as text is four times score, so a pass reports
                                    // "4".
                                    score = 1;
                                    detailValue = score + score + score + score;
                                    // Only a true return from Report ends the method with 1; a
                                    // false return continues into the ShadowCheckEnabled block.
                                    if (ResultReporter.
                                      Report(taskId, score,
                                        detailValue.ToString().Trim()))
                                    {
                                      return 1;
                                    }
                                  }catch {}
                                }}}}}}}}}}}}}
        // Save runs first so the file on disk matches the edited slide, and FullName is read
        // before Close because the presentation object cannot be queried after it is closed.
        if (ShadowCheckEnabled) {
          ((_Presentation)
            SlideColorizer.ActivePresentation)
           .Save();


          var fullName = ((_Presentation)
            SlideColorizer.ActivePresentation)
           .FullName;


          ((_Presentation)
            SlideColorizer.ActivePresentation)
           .Close();


          ((Application)
            SlideColorizer.PowerPointApp)
           .Quit();


          // A one-second pause and a MemoryCleaner refresh come after Quit and before the saved
          // file is extracted.
          Thread.Sleep(1000);
          MemoryCleaner.Refresh();
          // Extraction must succeed and the first batch entry must have Kind 1; otherwise nothing
          // further is checked and the method returns 0.
          if (DynamicCallSites.ExtractPackage(fullName,
            extractFolder) && DynamicCallSites.
             Batch.Entries[
                1]
           .Kind == 1) {
            // The markup path is the extract folder, a decoded separator and the name of the first
            // file of the first entry; if it cannot be loaded as an XML document, the method
            // returns 0 at once.
            if (
              DynamicCallSites.LoadXmlDocument(extractFolder +
                StringTable.Decode(
                  1170960) +
                DynamicCallSites.
                 Batch.Entries[
                    1].Files[
                    1]
               .Name) is null)
            {
              return 0; }
            // The same path is loaded again through TryLoad, and only a true result lets the
            // markup conditions run.
            if (DynamicCallSites.TryLoad(extractFolder +
              StringTable.Decode(1170960) +
              DynamicCallSites.Batch.
               Entries[1]
               .Files[1].Name))
            {
              // score is reset and counts the two markup conditions; both must hold before the score
              // is reported.
              score = 0;
              // Index is set to 1 before Child is read, so both conditions below read Child at
              // that index.
              DynamicCallSites.Error.Index =
                1;
              // The child's text must equal one of two decoded values; either match adds one
              // point.
              if (DynamicCallSites.Error.
                   Child
                   .Text ==
                  StringTable.Decode(
                    416198) ||
                DynamicCallSites.Error.
                 Child
                 .Text ==
                StringTable.Decode(
                  1170987)) {
                score++; }
              // The child must itself have exactly four children, which adds the second point.
              if (
                DynamicCallSites.Error.
                 Child.Child.
                 Count ==
                4) {
                score++; }
              if (score == 2) {
	            // score is set back to 1 so the report uses the same value and "4" score as the chart
	            // path.
	            score = 1;

                // As on the object model path, the detail text is the sum of four copies of score,
                // so a pass reports "4".
                if (ResultReporter.
                  Report(
                    taskId, score,
                    (score + score + score + score).ToString().Trim())) {
                  return 1;}
              }}}}}
      // Every failed condition, and any report call that returns false, ends here with 0.
      return 0;
      }
  }
}
