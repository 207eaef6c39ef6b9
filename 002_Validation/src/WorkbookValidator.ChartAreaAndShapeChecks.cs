/*
 * Checks chart formatting, colors, sizes and shape placement in the open Excel workbook through
 * COM interop. Each public method builds an integer score and passes it, with a detail string, to
 * ResultReporter.Report, returning 1 when that call returns true and 0 otherwise, including when
 * no workbook is open. Most methods select a worksheet and then its first shape, and read the
 * chart from the first window's ActiveChart, so the chart seen depends on that selection order.
 * CheckShapeSizeFit reads and may overwrite the shared DynamicBinder size limits, and
 * CheckChartSheetLayout picks its expected sheets and formulas from StateHolder.AccessVersion.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using Validation;

namespace Validation {
  internal partial class WorkbookValidator {
    /// <summary>
    /// Scores up to eleven points for the fill and border of the chart area on the chart in the
    /// second worksheet's first shape.
    /// </summary>
    public static int CheckChartAreaStyle( int taskId) {
      int score = 0;
      // Without an open workbook, or with a null active workbook, Report is never called and the
      // method returns 0.
      if (ExcelHost.Application2.Workbooks.Count>0) {
        if (ExcelHost.ActiveWorkbook!=null) {
          ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[2]).Select();
          ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Shapes.Item(1).Select();
          // The chart is taken from the active window rather than from the shape, so it is only
          // the intended chart because of the two Select calls just above.
          Microsoft.Office.Interop.Excel.Chart chart = ExcelHost.Application2.Windows[1].ActiveChart;
          // When any of the four extended flags is set, several checks accept one of two
          // alternative values. Otherwise each property must match a single value.
          if (((ExtendedCheckOne||ExtendedCheckTwo)||ExtendedCheckThree)||ExtendedCheckFour) {
            if ((((chart.ChartArea.Fill.GradientColorType==Microsoft.Office.Core.MsoGradientColorType.msoGradientMultiColor)||(chart.ChartArea.Fill.GradientColorType==Microsoft.Office.Core.MsoGradientColorType.msoGradientTwoColors))))
            {
              score++;
            }
            if(chart.ChartArea.Fill.GradientStyle == Microsoft.Office.Core.MsoGradientStyle.msoGradientHorizontal)
              score++;
            if(chart.ChartArea.Fill.Type == Microsoft.Office.Core.MsoFillType.msoFillGradient)
              score++;
            // Visible is boxed and cast to int because it is a tri-state value, and -1 is the
            // Office true value.
            if((int)(object)chart.ChartArea.Fill.Visible == -1)
              score++;
            // Either of two RGB values earns this point.
            if((chart.ChartArea.Fill.ForeColor.RGB == 192)||(chart.ChartArea.Fill.ForeColor.RGB == 255))
              score++;
            if((chart.ChartArea.Fill.BackColor.RGB == 16115937)||(chart.ChartArea.Fill.BackColor.RGB == 16777215))
              score++;
            if((int)chart.ChartArea.Border.LineStyle == (int)Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone)
              score++;
            if(chart.ChartArea.Fill.ForeColor.SchemeColor == 3)
              score++;
            if((chart.ChartArea.Fill.BackColor.SchemeColor == 20)||(chart.ChartArea.Fill.BackColor.SchemeColor == 2))
              score++;
            if((int)(object)chart.ChartArea.Border.Weight == 1)
              score++;
            if(chart.ChartArea.Fill.GradientVariant == 1)
              score++;
          }
          else {
            // The strict branch checks the same eleven properties with one accepted value each, so
            // both branches score at most eleven.
            if(chart.ChartArea.Fill.GradientColorType == Microsoft.Office.Core.MsoGradientColorType.msoGradientTwoColors){
              score++;
            }
            if(chart.ChartArea.Fill.GradientStyle == Microsoft.Office.Core.MsoGradientStyle.msoGradientHorizontal)
              score++;
            if(chart.ChartArea.Fill.Type == Microsoft.Office.Core.MsoFillType.msoFillGradient)
              score++;
            if((int)(object)chart.ChartArea.Fill.Visible == -1)
              score++;
            if((chart.ChartArea.Fill.ForeColor.RGB == 255))
              score++;
            if((chart.ChartArea.Fill.BackColor.RGB == 16777215))
              score++;
            if((int)chart.ChartArea.Border.LineStyle == (int)Microsoft.Office.Interop.Excel.XlLineStyle.xlLineStyleNone)
              score++;
            if(chart.ChartArea.Fill.ForeColor.SchemeColor == 3)
              score++;
            if((chart.ChartArea.Fill.BackColor.SchemeColor == 2))
              score++;
            if((int)(object)chart.ChartArea.Border.Weight == 1)
              score++;
            if(chart.ChartArea.Fill.GradientVariant == 1)
              score++;
          }
          // The detail string is twice the score. For example, a score of 11 is reported as "22".
          if(ResultReporter.Report(taskId, (int)score, ((score+score).ToString()).Trim())==true)
          {
            return 1;
          }
        }
      }
      return 0;
    }
    /// <summary>
    /// Gives one point when the color of the first series' interior, converted to a string, equals
    /// a decoded table entry. This reads the chart on the first sheet, not the second.
    /// </summary>
    public static int CheckSeriesColor( int taskId) {
      int score = 0; string awardLevel = "";
      if (ExcelHost.Application2.Workbooks.Count>0) {
        if (ExcelHost.ActiveWorkbook!=null) {
          awardLevel = "";
          ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Sheets[ 1 ]).Select();
          ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Shapes.Item(1).Select();
          Microsoft.Office.Interop.Excel.Chart chart = ExcelHost.Application2.Windows[1].ActiveChart;
          awardLevel = "";
          if(chart.SeriesCollection(1).Interior.Color.ToString()==Validation.StringTable.Decode(279416))
          {awardLevel = chart.SeriesCollection(1).Interior.Color.ToString();
            score++;
          }
          if(ResultReporter.Report(taskId, (int)score, (awardLevel.ToString()).Trim())==true)
          {
            return 1;
          }
        }
      }
      return 0;
    }
    /// <summary>
    /// The legend checks are nested: entry 2 is tested only if entry 1 matched, and entry 3 only if
    /// entry 2 matched. The score therefore counts the leading matching entries, from 0 to 3.
    /// </summary>
    public static int CheckLegendColors( int taskId) {
      int score = 0; string awardLevel = "";
      if (ExcelHost.Application2.Workbooks.Count>0) {
        if (ExcelHost.ActiveWorkbook!=null) {
          awardLevel = "";
          ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[2]).Select();
          ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Shapes.Item(1).Select();
          Microsoft.Office.Interop.Excel.Chart chart = ExcelHost.Application2.Windows[1].ActiveChart;
          if(chart.Legend.LegendEntries(1).LegendKey.Interior.Color.ToString()==Validation.StringTable.Decode(16172))
          {score++;
            if(chart.Legend.LegendEntries(2).LegendKey.Interior.Color.ToString()==Validation.StringTable.Decode(279416))
            {score++;
              if(chart.Legend.LegendEntries(3).LegendKey.Interior.Color.ToString()==Validation.StringTable.Decode(351800))
              {awardLevel = chart.Legend.LegendEntries(3).LegendKey.Interior.Color.ToString();
                score++;
              }
            }
          }
          if(ResultReporter.Report(taskId, (int)score, (awardLevel.ToString()).Trim())==true)
          {
            return 1;
          }
        }
      }
      return 0;
    }
    /// <summary>
    /// Compares the first chart shape on worksheet 2 with the first chart shape on worksheet 1.
    /// Each check is nested inside the previous one, so the score stops at the first mismatch.
    /// </summary>
    public static int CompareChartShapes( int taskId) {
      int score = 0; int userSheet = 2; int evergreenSheet = 1;
      if (ExcelHost.Application2.Workbooks.Count>0) {
        if (ExcelHost.ActiveWorkbook!=null) {
          // Any COM exception jumps to the empty catch, which keeps the points earned so far, so
          // Report is still called with a partial score.
          try
          {
            ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[userSheet]).Select();
            Microsoft.Office.Interop.Excel.Shape userShape = null;
            userShape = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Shapes.Item(1);
            userShape.Select();
            // userChart must be captured here, before worksheet 1 is selected and ActiveChart
            // changes to the other chart.
            Microsoft.Office.Interop.Excel.Chart userChart = ExcelHost.Application2.Windows[1].ActiveChart;
            ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[evergreenSheet]).Select();
            Microsoft.Office.Interop.Excel.Shape checkShape = null;
            checkShape = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Shapes.Item(1);
            checkShape.Select();
            Microsoft.Office.Interop.Excel.Chart checkChart = ExcelHost.Application2.Windows[1].ActiveChart;
            // The sizes only need to agree to within one point. For example, widths of 368.4 and
            // 369.2 differ by 0.8 and pass.
            if (Math.Abs(userShape.Width-checkShape.Width)<1.0) {
              score++;
              if(Math.Abs(userShape.Height-checkShape.Height)<1.0) {
                score++;
                if(userChart.Legend.LegendEntries(3).LegendKey.Interior.Color.ToString()==checkChart.Legend.LegendEntries(3).LegendKey.Interior.Color.ToString()) {
                  score++;
                  // The series formulas are compared as exact text.
                  if(userChart.SeriesCollection(1).Formula.ToString()==checkChart.SeriesCollection(1).Formula.ToString()) {
                    score++;
                  }
                }
              }
            }
          }
          catch
          {
          }
          // The detail string is twice the score, so four passing checks report "8".
          if(ResultReporter.Report(taskId, (int)score, ((score+score).ToString()).Trim())==true)
          {return 1;}
        }
      }
      return 0;
    }
    /// <summary>
    /// Branches on StateHolder.AccessVersion compared with two decoded strings. Each branch needs
    /// one named sheet with no shapes and another with exactly one shape, whose first series
    /// formula must equal an expected text. At most one point is possible, so the detail string is
    /// "2" or "0".
    /// </summary>
    public static int CheckChartSheetLayout( int taskId) {
      int score = 0;
      if (ExcelHost.Application2.Workbooks.Count>0) {
        if (ExcelHost.ActiveWorkbook!=null) {
          if(StateHolder.AccessVersion==Validation.StringTable.Decode(1986))
          {
            if(((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[Validation.StringTable.Decode(273559)]).Shapes.Count==0) {
              if(((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[Validation.StringTable.Decode(273574)]).Shapes.Count==1) {
                Microsoft.Office.Interop.Excel.Shape shape0 = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[Validation.StringTable.Decode(273574)]).Shapes.Item(1);
                try
                {
                  // If reading the formula throws, the catch below gives the point on size alone
                  // instead.
                  if(shape0.Chart.SeriesCollection().Item(1).Formula.ToString().Equals(Validation.StringTable.Decode(351998)))
                    score++;
                }
                catch
                {
                  // The int casts truncate the size. A width of 368.9 becomes 368 and passes,
                  // 369.99 becomes 369 and passes, and 370 fails. The height must truncate to
                  // exactly 207.
                  if((int)shape0.Width==368||(int)shape0.Width==369) {
                    if((int)shape0.Height==207)
                    {score++;}
                  }
                }
              }
            }
          }
          else if(StateHolder.AccessVersion==Validation.StringTable.Decode(17179))
          {
            if(((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[Validation.StringTable.Decode(278589)]).Shapes.Count==0) {
              if(((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[Validation.StringTable.Decode(346066)]).Shapes.Count==1) {
                Microsoft.Office.Interop.Excel.Shape shape0 = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[Validation.StringTable.Decode(346066)]).Shapes.Item(1);
                try
                {
                  if(shape0.Chart.SeriesCollection().Item(1).Formula.ToString().Equals(Validation.StringTable.Decode(352105)))
                    score++;
                }
                catch
                {
                  if((int)shape0.Width==368||(int)shape0.Width==369) {
                    if((int)shape0.Height==207)
                    {score++;}
                  }
                }
              }
            }
          }
          else if(((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[2]).Shapes.Count==0) {
            // This branch runs when neither version string matched. It needs worksheet 2 without
            // shapes and worksheet 1 with exactly one shape.
            if(((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1]).Shapes.Count==1) {
              Microsoft.Office.Interop.Excel.Shape shape0 = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1]).Shapes.Item(1);
              string tabName = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[2]).Name;
              try
              {
                // A decoded substring is removed from the formula, and the name of worksheet 2 is
                // spliced twice into the expected text. The match therefore follows whatever name
                // that tab currently has.
                if(shape0.Chart.SeriesCollection().Item(1).Formula.ToString().Replace(Validation.StringTable.Decode(32127), "").Equals(Validation.StringTable.Decode(352216) + tabName + Validation.StringTable.Decode(352235) + tabName + Validation.StringTable.Decode(352260)))
                  score++;
              }
              catch
              {
                if((int)shape0.Width==368||(int)shape0.Width==369) {
                  if((int)shape0.Height==207)
                  {score++;}
                }
              }
            }
          }
          if(ResultReporter.Report(taskId, (int)score, ((score+score).ToString()).Trim())==true)
          {
            return 1;
          }
        }
      }
      return 0;
    }
    /// <summary>
    /// Gives one point only when both of the first two worksheets have no shapes. The second
    /// worksheet is only checked if the first is empty.
    /// </summary>
    public static int CheckSheetsEmpty( int taskId) {
      int score = 0;
      if (ExcelHost.Application2.Workbooks.Count>0) {
        if (ExcelHost.ActiveWorkbook!=null) {
          if(((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1]).Shapes.Count==0) {
            if(((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[2]).Shapes.Count==0)
            {score++;}
          }
          // The detail string is six times the score, so it is "6" or "0".
          if(ResultReporter.Report(taskId, (int)score, ((score+score+score+score+score+score).ToString()).Trim())==true)
          {
            return 1;
          }
        }
      }
      return 0;
    }
    /// <summary>
    /// Gives one point based on the size of the first shape on worksheet 2, measured against the
    /// shared DynamicBinder limits.
    /// </summary>
    public static int CheckShapeSizeFit( int taskId) {
      int score = 0;
      if (ExcelHost.Application2.Workbooks.Count>0) {
        if (ExcelHost.ActiveWorkbook!=null) {
          ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[2]).Select();
          Microsoft.Office.Interop.Excel.Shape shape = ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Shapes.Item(1);
          shape.Select();
          Microsoft.Office.Interop.Excel.Chart chart = ExcelHost.Application2.Windows[1].ActiveChart;
          // For chart types 10000 and 10001, the shared limits are overwritten with 369 by 207.
          // The new values stay in DynamicBinder for every later reader of those fields.
          if(StateHolder.ChartType==10000||StateHolder.ChartType==10001)
          {
            DynamicBinder.MaxWidth = 369;
            DynamicBinder.MaxHeight = 207;
          }
          // The point needs a width strictly above MaxWidth and a height strictly below MaxHeight.
          // With limits of 369 by 207, a 370 by 200 shape passes, while a 369 by 200 shape does
          // not.
          if(DynamicBinder.MaxWidth < shape.Width)
          {
            if(DynamicBinder.MaxHeight > shape.Height)
            {
              score++;
            }
          }
          // The detail string is three times the score, so it is "3" or "0".
          if(ResultReporter.Report(taskId, (int)score, ((score+score+score).ToString()).Trim())==true)
          {
            return 1;
          }
        }
      }
      return 0;
    }
  }
}
