/*
 * Scores a spreadsheet exercise by inspecting workbooks through Excel automation and counting how
 * many expected settings are present. It first reopens one workbook under StateHolder.DatabasePath
 * and checks sheet names, sheet order, page setup, window view and print output. It then closes
 * both host workbooks and opens a second workbook, whose file name depends on
 * StateHolder.AccessVersion, to check pictures, a connector and cell formulas on its active sheet.
 * Each passing check adds one to a local score and records a numbered finding for taskIndex
 * through Diagnostics2.FindingRecorder. Finally it quits Excel, unpacks the saved workbook to
 * compare embedded media with a reference file by hash, and passes the score to ResultReporter.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace Validation
{
  internal partial class WorkbookValidator
  {
    /// <summary>
    /// Returns the count of passed checks, unless ResultReporter.Report returns true, in which case
    /// it returns the Score stored in DynamicBinder.Entries at StateHolder.ResultIndex. Most steps
    /// sit in empty catch blocks, so an Excel error only means that check adds nothing.
    /// </summary>
    public static int ScoreWorkbookLayout(int taskIndex)
    {
      int score = 0;
      // The scratch folder is the roaming application-data path plus a decoded suffix; near the
      // end it receives the unpacked contents of the second workbook.
      string tempFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
      tempFolder += StringTable.Decode(339851);
      MaintenanceRunner.PrepareFolder(tempFolder);
      // Deleting and then recreating the folder leaves it empty, so the media files listed at the
      // end come only from this run's extraction. A failure in either step is ignored.
      try
      {
        System.IO.Directory.Delete(tempFolder, true);
      }
      catch
      {
      }
      try
      {
        System.IO.Directory.CreateDirectory(tempFolder);
      }
      catch
      {
      }
      int shapeIndex = 0;
      int sheetOrder = 0;
      string text = "";
      Microsoft.Office.Interop.Excel.Worksheet sheet = null;
      // Both host workbooks are saved before the reopen below, so edits held only in Excel are on
      // disk. A failed save is ignored.
      try
      {
        ExcelHost.ActiveWorkbook.Save();
      }
      catch
      {
      }
      try
      {
        ExcelHost.SecondaryWorkbook.Save();
      }
      catch
      {
      }
      // OpenWorkbook replaces ExcelHost.ActiveWorkbook through the ref parameter. Finding 14 and
      // its point are given only when the call reports success. The sheet checks below run either
      // way, inside the outer try.
      if (OpenWorkbook(ref ExcelHost.ActiveWorkbook, StateHolder.DatabasePath + StringTable.Decode(346545)))
      {
        Diagnostics2.FindingRecorder.Record(taskIndex, 14, true);
        score++;
      }
      try
      {
        sheetOrder = 0;
        bool hasExtraSheet = false;
        // This first pass only decides hasExtraSheet. Under one AccessVersion, a sheet with the
        // decoded name anywhere in the workbook counts. Under the other, the sheet must also sit
        // at Index 2. The loop stops at the first match.
        foreach (Worksheet worksheet in ExcelHost.ActiveWorkbook.Worksheets)
        {
          if (StateHolder.AccessVersion == StringTable.Decode(1986))
          {
            if (worksheet.Name == StringTable.Decode(369560))
            {
              hasExtraSheet = true;
              break;
            }
          }
          if (StateHolder.AccessVersion == StringTable.Decode(36425))
          {
            if (worksheet.Index == 2)
            {
              if (worksheet.Name == StringTable.Decode(369585))
              {
                hasExtraSheet = true;
                break;
              }
            }
          }
        }
        if (hasExtraSheet)
        {
          score++;
          Diagnostics2.FindingRecorder.Record(taskIndex, 2, true);
        }
        // sheetOrder advances only when a sheet is found at its expected position after the one
        // before it matched, so it ends at 3 only when all three expected positions hold.
        foreach (Worksheet worksheet in ExcelHost.ActiveWorkbook.Worksheets)
        {
          if (StateHolder.AccessVersion == StringTable.Decode(1986))
          {
            if (worksheet.Index == 1)
            {
              if (worksheet.Name == StringTable.Decode(273574))
              {
                sheetOrder = 1;
              }
            }
            if (worksheet.Index == 2)
            {
              if (worksheet.Name == StringTable.Decode(369604) && sheetOrder == 1)
              {
                sheetOrder = 2;
              }
            }
            if (worksheet.Index == 3)
            {
              if (worksheet.Name == StringTable.Decode(273559) && sheetOrder == 2)
              {
                sheetOrder = 3;
              }
            }
          }
          else if (StateHolder.AccessVersion == StringTable.Decode(36425))
          {
            if (worksheet.Index == 1)
            {
              if (worksheet.Name == StringTable.Decode(369604))
              {
                sheetOrder = 1;
              }
            }
            // Under this version, the extra sheet shifts the later expected sheets by one place.
            // With the extra sheet, the chain expects Index 1, 3 and 4; without it, Index 1, 2 and
            // 3.
            if (hasExtraSheet)
            {
              if (worksheet.Index == 3)
              {
                if (worksheet.Name == StringTable.Decode(369613) && sheetOrder == 1)
                {
                  sheetOrder = 2;
                }
              }
            }
            else
            {
              if (worksheet.Index == 2)
              {
                if (worksheet.Name == StringTable.Decode(369613) && sheetOrder == 1)
                {
                  sheetOrder = 2;
                }
              }
            }
            if (hasExtraSheet)
            {
              if (worksheet.Index == 4)
              {
                if (worksheet.Name == StringTable.Decode(230423) && sheetOrder == 2)
                {
                  sheetOrder = 3;
                }
              }
            }
            else
            {
              if (worksheet.Index == 3)
              {
                if (worksheet.Name == StringTable.Decode(230423) && sheetOrder == 2)
                {
                  sheetOrder = 3;
                }
              }
            }
          }
          // The page-setup and window checks run only for sheets with either of two decoded names.
          // When both sheets exist, each check can score once per sheet, so one finding number may
          // be recorded and counted twice.
          if (worksheet.Name == StringTable.Decode(273574) || worksheet.Name == StringTable.Decode(230423))
          {
            try
            {
              if (StateHolder.AccessVersion == StringTable.Decode(1986))
              {
                // Excel reports margins in points, and each margin must be within 0.1 point of its
                // target. For example, 85 points is 85/72 ≈ 1.18 in (about 3 cm), 56.69 points is
                // about 2 cm, and 28.34 points is about 1 cm. All six margins must match for
                // finding 3.
                if (System.Math.Abs(worksheet.PageSetup.TopMargin - 85) < 0.1f)
                {
                  if (System.Math.Abs(worksheet.PageSetup.BottomMargin - 85) < 0.1f)
                  {
                    if (System.Math.Abs(worksheet.PageSetup.LeftMargin - 56.69) < 0.1f)
                    {
                      if (System.Math.Abs(worksheet.PageSetup.RightMargin - 56.69) < 0.1f)
                      {
                        if (System.Math.Abs(worksheet.PageSetup.HeaderMargin - 28.34) < 0.1f)
                        {
                          if (System.Math.Abs(worksheet.PageSetup.FooterMargin - 28.34) < 0.1f)
                          {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 3, true);
                          }
                        }
                      }
                    }
                  }
                }
              }
              if (StateHolder.AccessVersion == StringTable.Decode(36425))
              {
                // The other version uses inch-based targets: 72 points is 1 in and 57.6 points is
                // 0.8 in, again with a 0.1-point tolerance.
                if (System.Math.Abs(worksheet.PageSetup.TopMargin - 72) < 0.1f)
                {
                  if (System.Math.Abs(worksheet.PageSetup.BottomMargin - 72) < 0.1f)
                  {
                    if (System.Math.Abs(worksheet.PageSetup.LeftMargin - 57.6) < 0.1f)
                    {
                      if (System.Math.Abs(worksheet.PageSetup.RightMargin - 57.6) < 0.1f)
                      {
                        if (System.Math.Abs(worksheet.PageSetup.HeaderMargin - 72) < 0.1f)
                        {
                          if (System.Math.Abs(worksheet.PageSetup.FooterMargin - 72) < 0.1f)
                          {
                            score++;
                            Diagnostics2.FindingRecorder.Record(taskIndex, 3, true);
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
            catch
            {
            }
            // Each property check has its own try, so a failing read skips only that check and not
            // the rest of the sheet.
            try
            {
              if (worksheet.PageSetup.Orientation == XlPageOrientation.xlLandscape)
              {
                if (worksheet.PageSetup.PaperSize == XlPaperSize.xlPaperLetter)
                {
                  score++;
                  Diagnostics2.FindingRecorder.Record(taskIndex, 4, true);
                }
              }
            }
            catch
            {
            }
            try
            {
              // PrintTitleRows is compared as an exact, case-sensitive string, so the stored
              // reference text must match the decoded value exactly.
              if (worksheet.PageSetup.PrintTitleRows == StringTable.Decode(346812))
              {
                score++;
                Diagnostics2.FindingRecorder.Record(taskIndex, 5, true);
              }
            }
            catch
            {
            }
            try
            {
              // FitToPagesTall and FitToPagesWide come back as object. If a value does not cast to
              // int, the empty catch leaves the check unscored. The check needs 3 pages tall and 1
              // page wide.
              if ((int) worksheet.PageSetup.FitToPagesTall == 3)
              {
                if ((int) worksheet.PageSetup.FitToPagesWide == 1)
                {
                  score++;
                  Diagnostics2.FindingRecorder.Record(taskIndex, 6, true);
                }
              }
            }
            catch
            {
            }
            try
            {
              if (worksheet.PageSetup.PrintGridlines == true)
              {
                if (worksheet.PageSetup.PrintHeadings == true)
                {
                  score++;
                  Diagnostics2.FindingRecorder.Record(taskIndex, 7, true);
                }
              }
            }
            catch
            {
            }
            try
            {
              if (worksheet.PageSetup.LeftFooter == StringTable.Decode(354034))
              {
                score++;
                Diagnostics2.FindingRecorder.Record(taskIndex, 8, true);
              }
            }
            catch
            {
            }
            try
            {
              if (worksheet.PageSetup.CenterHeader == StringTable.Decode(352289))
              {
                score++;
                Diagnostics2.FindingRecorder.Record(taskIndex, 9, true);
              }
            }
            catch
            {
            }
            try
            {
              // The sheet must hold exactly one shape, with the decoded text. It passes if
              // anchored at row 1, column 11 (K1) or at row 14, column 12 (L14). Both positions
              // record finding 10.
              if (worksheet.Shapes.Count == 1)
              {
                if (worksheet.Shapes.Item(1).TextFrame2.TextRange.Text == StringTable.Decode(92486))
                {
                  if (worksheet.Shapes.Item(1).TopLeftCell.Row == 1)
                  {
                    if (worksheet.Shapes.Item(1).TopLeftCell.Column == 11)
                    {
                      score++;
                      Diagnostics2.FindingRecorder.Record(taskIndex, 10, true);
                    }
                  }
                }
              }
              if (worksheet.Shapes.Count == 1)
              {
                if (worksheet.Shapes.Item(1).TextFrame2.TextRange.Text == StringTable.Decode(92486))
                {
                  if (worksheet.Shapes.Item(1).TopLeftCell.Row == 14)
                  {
                    if (worksheet.Shapes.Item(1).TopLeftCell.Column == 12)
                    {
                      score++;
                      Diagnostics2.FindingRecorder.Record(taskIndex, 10, true);
                    }
                  }
                }
              }
            }
            catch
            {
            }
            try
            {
              // The sheet is activated first, because View and the split settings are read from
              // ActiveWindow, which shows only the active sheet.
              worksheet.Activate();
              if (ExcelHost.Application2.ActiveWindow.View == Excel.XlWindowView.xlPageBreakPreview)
              {
                score++;
                Diagnostics2.FindingRecorder.Record(taskIndex, 11, true);
              }
            }
            catch
            {
            }
            try
            {
              // Only a horizontal split passes: Split must be on, SplitColumn must be 0 and
              // SplitRow must be above 0.
              if (ExcelHost.Application2.ActiveWindow.Split == true)
              {
                if (ExcelHost.Application2.ActiveWindow.SplitColumn == 0)
                {
                  if (ExcelHost.Application2.ActiveWindow.SplitRow > 0)
                  {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 12, true);
                  }
                }
              }
            }
            catch
            {
            }
            try
            {
              // PrintJob is reset before each sheet's search. A pass needs Find to return true and
              // Config.MatchCount to be at least 1. The two versions search with different decoded
              // arguments.
              PrintJob.ResetState();
              if (StateHolder.AccessVersion == StringTable.Decode(1986))
              {
                if (PrintJob.Find(StringTable.Decode(369622), "", "", "", "", "") && PrintJob.Config.MatchCount >= 1)
                {
                  score++;
                  Diagnostics2.FindingRecorder.Record(taskIndex, 13, true);
                }
              }
              else if (StateHolder.AccessVersion == StringTable.Decode(36425))
              {
                if (PrintJob.Find(StringTable.Decode(369685), StringTable.Decode(369718), "", "", "", "") && PrintJob.Config.MatchCount >= 1)
                {
                  score++;
                  Diagnostics2.FindingRecorder.Record(taskIndex, 13, true);
                }
              }
            }
            catch
            {
            }
          }
        }
        try
        {
          // This is evaluated once, after every sheet has been visited, so finding 1 can score at
          // most once.
          if (sheetOrder == 3)
          {
            score++;
            Diagnostics2.FindingRecorder.Record(taskIndex, 1, true);
          }
        }
        catch
        {
        }
      }
      catch
      {
      }
      // text becomes the file-name suffix of the second workbook for the current AccessVersion. If
      // none of the three versions match, text keeps the value it had.
      if (StateHolder.AccessVersion == StringTable.Decode(1986))
      {
        text = StringTable.Decode(260444);
      }
      if (StateHolder.AccessVersion == StringTable.Decode(36425))
      {
        text = StringTable.Decode(367823);
      }
      if (StateHolder.AccessVersion == StringTable.Decode(17179))
      {
        text = StringTable.Decode(367775);
      }
      // Both workbooks are saved and closed before OpenWorkbook assigns the second workbook to
      // ExcelHost.ActiveWorkbook.
      try
      {
        ExcelHost.ActiveWorkbook.Save();
        ExcelHost.ActiveWorkbook.Close(System.Type.Missing, System.Type.Missing, System.Type.Missing);
      }
      catch
      {
      }
      try
      {
        ExcelHost.SecondaryWorkbook.Save();
        ExcelHost.SecondaryWorkbook.Close(System.Type.Missing, System.Type.Missing, System.Type.Missing);
      }
      catch
      {
      }
      if (OpenWorkbook(ref ExcelHost.ActiveWorkbook, StateHolder.DatabasePath + StringTable.Decode(80699) + text))
      {
        // All picture and formula checks below read whichever sheet is active when the workbook
        // opens.
        sheet = (Worksheet) (object) ExcelHost.ActiveWorkbook.ActiveSheet;
        Excel.Shape framedPicture = null, mainPicture = null, connector = null;
        // The shape count is taken before any checks. The media-hash check at the end requires at
        // least two shapes for finding 15.
        int initialShapeCount = sheet.Shapes.Count;
        shapeIndex = 1;
        // This pass sorts the shapes into three roles. A picture with the decoded name, or
        // anchored at one decoded cell, becomes framedPicture. A picture anchored at another
        // decoded cell becomes mainPicture. An auto shape whose Connector is -1 (msoTrue) becomes
        // connector. If several shapes qualify for a role, the last one wins.
        while (shapeIndex <= sheet.Shapes.Count)
        {
          try
          {
            if (sheet.Shapes.Item(shapeIndex).Type == Microsoft.Office.Core.MsoShapeType.msoPicture)
            {
              Excel.Shape shape = sheet.Shapes.Item(shapeIndex);
              if (shape.Name == StringTable.Decode(369765) || shape.TopLeftCell.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString().ToUpper() == StringTable.Decode(369786))
              {
                framedPicture = shape;
                // All eight 3-D bevel properties are compared for exact equality, including the
                // float depth of 1.5. Any difference means finding 20 is not given.
                if (shape.ThreeD.BevelBottomDepth == 0 && shape.ThreeD.BevelBottomInset == 0 && shape.ThreeD.BevelBottomType == Microsoft.Office.Core.MsoBevelType.msoBevelNone && shape.ThreeD.BevelTopDepth == 1.5f && shape.ThreeD.BevelTopInset == 2 && shape.ThreeD.BevelTopType == Microsoft.Office.Core.MsoBevelType.msoBevelCircle && shape.ThreeD.ContourColor.RGB == 9868950 && shape.ThreeD.FieldOfView == 45)
                {
                  score++;
                  Diagnostics2.FindingRecorder.Record(taskIndex, 20, true);
                }
              }
              else
              {
                if (shape.TopLeftCell.get_Address(Type.Missing, Type.Missing, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing).ToString().ToUpper() == StringTable.Decode(369797))
                {
                  mainPicture = shape;
                  score++;
                  Diagnostics2.FindingRecorder.Record(taskIndex, 16, true);
                  // The size must be 9 by 6.5 inches, each within 0.1 inch after
                  // MaintenanceRunner.PointsToInches converts Width and Height.
                  if (System.Math.Abs(MaintenanceRunner.PointsToInches(shape.Width) - 9) < 0.1)
                  {
                    if (System.Math.Abs(MaintenanceRunner.PointsToInches(shape.Height) - 6.5) < 0.1)
                    {
                      score++;
                      Diagnostics2.FindingRecorder.Record(taskIndex, 17, true);
                    }
                  }
                  if (shape.PictureFormat.ColorType == Microsoft.Office.Core.MsoPictureColorType.msoPictureGrayscale)
                  {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 18, true);
                  }
                  // The border needs all four properties to match for finding 19: a solid dash,
                  // the exact RGB integer, a thin-thin double line, and a weight of 5 points.
                  if (shape.Line.DashStyle == Microsoft.Office.Core.MsoLineDashStyle.msoLineSolid)
                  {
                    if (shape.Line.ForeColor.RGB == 10498160)
                    {
                      if (shape.Line.Style == Microsoft.Office.Core.MsoLineStyle.msoLineThinThin)
                      {
                        if (shape.Line.Weight == 5)
                        {
                          score++;
                          Diagnostics2.FindingRecorder.Record(taskIndex, 19, true);
                        }
                      }
                    }
                  }
                }
              }
            }
            else
            {
              if (sheet.Shapes.Item(shapeIndex).Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape)
              {
                Excel.Shape shape = sheet.Shapes.Item(shapeIndex);
                if ((int) shape.Connector == -1)
                {
                  connector = shape;
                }
              }
            }
          }
          catch
          {
          }
          shapeIndex++;
        }
        // This fallback runs when no picture sits at the expected anchor cell. Every picture not
        // named as the framed one then gets checks 17–19, and mainPicture ends as the last such
        // picture. Finding 16 and its point are never given on this path.
        if (mainPicture == null)
        {
          shapeIndex = 1;
          while (shapeIndex <= sheet.Shapes.Count)
          {
            if (sheet.Shapes.Item(shapeIndex).Type == Microsoft.Office.Core.MsoShapeType.msoPicture)
            {
              Excel.Shape shape = sheet.Shapes.Item(shapeIndex);
              if (shape.Name != StringTable.Decode(369765))
              {
                mainPicture = shape;
                if (System.Math.Abs(MaintenanceRunner.PointsToInches(shape.Width) - 9) < 0.1)
                {
                  if (System.Math.Abs(MaintenanceRunner.PointsToInches(shape.Height) - 6.5) < 0.1)
                  {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 17, true);
                  }
                }
                if (shape.PictureFormat.ColorType == Microsoft.Office.Core.MsoPictureColorType.msoPictureGrayscale)
                {
                  score++;
                  Diagnostics2.FindingRecorder.Record(taskIndex, 18, true);
                }
                if (shape.Line.DashStyle == Microsoft.Office.Core.MsoLineDashStyle.msoLineSolid)
                {
                  if (shape.Line.ForeColor.RGB == 10498160)
                  {
                    if (shape.Line.Style == Microsoft.Office.Core.MsoLineStyle.msoLineThinThin)
                    {
                      if (shape.Line.Weight == 5)
                      {
                        score++;
                        Diagnostics2.FindingRecorder.Record(taskIndex, 19, true);
                      }
                    }
                  }
                }
              }
            }
            shapeIndex++;
          }
        }
        // The connector scores finding 21 if it joins mainPicture and framedPicture in either
        // direction.
        if (connector != null)
        {
          try
          {
            if (connector.ConnectorFormat.BeginConnectedShape == mainPicture)
            {
              if (connector.ConnectorFormat.EndConnectedShape == framedPicture)
              {
                score++;
                Diagnostics2.FindingRecorder.Record(taskIndex, 21, true);
              }
            }
            else if (connector.ConnectorFormat.BeginConnectedShape == framedPicture)
            {
              if (connector.ConnectorFormat.EndConnectedShape == mainPicture)
              {
                score++;
                Diagnostics2.FindingRecorder.Record(taskIndex, 21, true);
              }
            }
          }
          catch
          {
          }
        }
        try
        {
          // Cells[row, column] is one-based, so row 4, columns 11–13 are K4:M4. All three Formula
          // strings must match their decoded values exactly for one point.
          if (((Range) ((Microsoft.Office.Interop.Excel.Worksheet) ExcelHost.ActiveWorkbook.ActiveSheet).Cells[4, 11]).Formula.ToString() == StringTable.Decode(369806))
          {
            if (((Range) ((Microsoft.Office.Interop.Excel.Worksheet) ExcelHost.ActiveWorkbook.ActiveSheet).Cells[4, 12]).Formula.ToString() == StringTable.Decode(369829))
            {
              if (((Range) ((Microsoft.Office.Interop.Excel.Worksheet) ExcelHost.ActiveWorkbook.ActiveSheet).Cells[4, 13]).Formula.ToString() == StringTable.Decode(369852))
              {
                score++;
                Diagnostics2.FindingRecorder.Record(taskIndex, 22, true);
              }
            }
          }
        }
        catch
        {
        }
        try
        {
          // The same all-or-nothing rule applies to row 5, K5:M5, for finding 23.
          if (((Range) ((Microsoft.Office.Interop.Excel.Worksheet) ExcelHost.ActiveWorkbook.ActiveSheet).Cells[5, 11]).Formula.ToString() == StringTable.Decode(369875))
          {
            if (((Range) ((Microsoft.Office.Interop.Excel.Worksheet) ExcelHost.ActiveWorkbook.ActiveSheet).Cells[5, 12]).Formula.ToString() == StringTable.Decode(369896))
            {
              if (((Range) ((Microsoft.Office.Interop.Excel.Worksheet) ExcelHost.ActiveWorkbook.ActiveSheet).Cells[5, 13]).Formula.ToString() == StringTable.Decode(369917))
              {
                score++;
                Diagnostics2.FindingRecorder.Record(taskIndex, 23, true);
              }
            }
          }
        }
        catch
        {
        }
        try
        {
          // The K9 formula is normalised first: one decoded substring is removed and three others
          // are replaced. The result is then accepted if it equals either of two decoded forms, so
          // small variations in how it was written still pass.
          text = ((Range) ((Microsoft.Office.Interop.Excel.Worksheet) ExcelHost.ActiveWorkbook.ActiveSheet).Cells[9, 11]).Formula.ToString().Replace(StringTable.Decode(33990), "").Replace(StringTable.Decode(22459), StringTable.Decode(32127)).Replace(StringTable.Decode(176617), StringTable.Decode(33192)).Replace(StringTable.Decode(369938), StringTable.Decode(33192));
          if (text == StringTable.Decode(369943) || text == StringTable.Decode(370004))
          {
            score++;
            Diagnostics2.FindingRecorder.Record(taskIndex, 24, true);
          }
        }
        catch
        {
        }
        try
        {
          // K6, L6 and M6 score separately, as findings 25, 26 and 27, unlike rows 4 and 5.
          if (((Range) ((Microsoft.Office.Interop.Excel.Worksheet) ExcelHost.ActiveWorkbook.ActiveSheet).Cells[6, 11]).Formula.ToString() == StringTable.Decode(370055))
          {
            score++;
            Diagnostics2.FindingRecorder.Record(taskIndex, 25, true);
          }
        }
        catch
        {
        }
        try
        {
          if (((Range) ((Microsoft.Office.Interop.Excel.Worksheet) ExcelHost.ActiveWorkbook.ActiveSheet).Cells[6, 12]).Formula.ToString() == StringTable.Decode(370078))
          {
            score++;
            Diagnostics2.FindingRecorder.Record(taskIndex, 26, true);
          }
        }
        catch
        {
        }
        try
        {
          if (((Range) ((Microsoft.Office.Interop.Excel.Worksheet) ExcelHost.ActiveWorkbook.ActiveSheet).Cells[6, 13]).Formula.ToString() == StringTable.Decode(370103))
          {
            score++;
            Diagnostics2.FindingRecorder.Record(taskIndex, 27, true);
          }
        }
        catch
        {
        }
        try
        {
          // K18 is checked last, for finding 28.
          if (((Range) ((Microsoft.Office.Interop.Excel.Worksheet) ExcelHost.ActiveWorkbook.ActiveSheet).Cells[18, 11]).Formula.ToString() == StringTable.Decode(370128))
          {
            score++;
            Diagnostics2.FindingRecorder.Record(taskIndex, 28, true);
          }
        }
        catch
        {
        }
        try
        {
          // The full path is read before Close, because the workbook object is unusable
          // afterwards. Close(true) saves pending changes, and Excel is then quit before the file
          // is unpacked.
          string workbookPath = ExcelHost.ActiveWorkbook.FullName;
          ExcelHost.ActiveWorkbook.Close(true, System.Type.Missing, System.Type.Missing);
          ExcelHost.Application2.Quit();
          System.Threading.Thread.Sleep(1000);
          MemoryCleaner.Refresh();
          // ExtractPackage unpacks the saved workbook into the scratch folder. Files in a decoded
          // subfolder that match a decoded pattern are then hashed.
          if (DynamicCallSites.ExtractPackage(workbookPath, tempFolder))
          {
            string[] mediaFiles = System.IO.Directory.GetFiles(tempFolder + StringTable.Decode(370149), StringTable.Decode(52561));
            AuditSession hasher = new AuditSession();
            string referenceHash = "";
            // The reference hash is computed only if the reference file exists under DatabasePath.
            if (System.IO.File.Exists(StateHolder.DatabasePath + StringTable.Decode(370166)))
            {
              referenceHash = hasher.ComputeHash(StateHolder.DatabasePath + StringTable.Decode(370166));
            }
            foreach (var mediaFile in mediaFiles)
            {
              try
              {
                string fileHash = hasher.ComputeHash(mediaFile);
                // Hashes are compared ignoring case. The first matching media file scores finding
                // 15 once and ends the loop, but only if the sheet had at least two shapes.
                if (string.Compare(referenceHash, fileHash, true) == 0)
                {
                  if (initialShapeCount >= 2)
                  {
                    score++;
                    Diagnostics2.FindingRecorder.Record(taskIndex, 15, true);
                    break;
                  }
                }
              }
              catch
              {
              }
            }
          }
        }
        catch
        {
        }
      }
      // If Report returns true, the stored score replaces the local one and PrintDocument is
      // skipped.
      if (ResultReporter.Report(taskIndex, score, score.ToString().Trim()))
      {
        score = DynamicBinder.Entries[StateHolder.ResultIndex].Score;
        return score;
      }
      // ref parameters need variables, so the Excel application and workbook are first copied into
      // locals typed object.
      object application = ExcelHost.Application2;
      object workbook = ExcelHost.ActiveWorkbook;
      MaintenanceRunner.PrintDocument(ref application, ref workbook, "", score, true, true);
      return score;
    }
  }
}
