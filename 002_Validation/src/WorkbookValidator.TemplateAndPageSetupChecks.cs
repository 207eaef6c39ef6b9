/*
 * Grades an open Excel workbook against fixed targets, with one static method per task ID. Each
 * method reads cell values, R1C1 formulas, row heights, page-setup fields or shape positions from
 * the active workbook and counts matches in a local score. It reports only when at least one
 * workbook is open and ActiveWorkbook is non-null, passing taskId, the score and a detail string
 * to ResultReporter.Report. A method returns 1 only when that call returns true; any other path
 * returns 0. The methods share no state beyond reading ExcelHost and StateHolder, so they can be
 * called in any order.
 */
using System;
using Microsoft.Win32;
using System.Windows;
using System.Reflection;
using System.Windows.Controls;
using Keys = System.Windows.Forms.Keys;
using System.Drawing;
using Point = System.Windows.Point;
using System.Windows.Threading;


using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;

using Validation;

namespace Validation
{
  internal partial class WorkbookValidator
{
  /// <summary>
  /// Scores cell B10 (row 10, column 2) of the first sheet out of 10. It checks six border line
  /// styles, a solid interior, an empty value, and the text "6." in B11 and in C10. A comment on
  /// B10, or the searched text anywhere in the scan, returns 0 without reporting.
  /// </summary>
  public static int ValidateTemplate(int taskId)
{
 int score = 0;
 int row = 0;
 int column = 0;
 if (ExcelHost.Application2.Workbooks.Count > 0)
{
 if (ExcelHost.ActiveWorkbook != null)
{
 Range cell = (Range) ( ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).Cells[10,2]);
 // Each border's LineStyle is compared with the numeric text of xlContinuous.
 if (cell.Borders[XlBordersIndex.xlDiagonalDown].LineStyle.ToString() == ((int) XlLineStyle.xlContinuous).ToString())
{
 score+= 1;}
if (cell.Borders[XlBordersIndex.xlDiagonalUp].LineStyle.ToString() == ((int) XlLineStyle.xlContinuous).ToString())
{
 score+= 1;}
if (cell.Borders[XlBordersIndex.xlEdgeLeft].LineStyle.ToString() == ((int) XlLineStyle.xlContinuous).ToString())
{
 score+= 1;}
if (cell.Borders[XlBordersIndex.xlEdgeTop].LineStyle.ToString() == ((int) XlLineStyle.xlContinuous).ToString())
{
 score+= 1;}
if (cell.Borders[XlBordersIndex.xlEdgeBottom].LineStyle.ToString() == ((int) XlLineStyle.xlContinuous).ToString())
{
 score+= 1;}
if (cell.Borders[XlBordersIndex.xlEdgeRight].LineStyle.ToString() == ((int) XlLineStyle.xlContinuous).ToString())
{
 score+= 1;}
// The interior pattern uses the same numeric-text comparison as the borders.
if (cell.Interior.Pattern.ToString() == ((int) XlPattern.xlPatternSolid).ToString())
{
 score+= 1;}
if (cell.Value == null)
{
 score+= 1;}
// An empty B11 or C10 reads as empty text and earns no point.
if (Convert.ToString((object) ((Range) ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).Cells[11,2]).Value) == "6.")
{
 score+= 1;}
if (Convert.ToString((object) ((Range) ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).Cells[10,3]).Value) == "6.")
{
 score+= 1;}
// An exception thrown while reading Comment is swallowed, so grading continues as if B10 had no
// comment.
try
{
 if (cell.Comment != null)
{
 return 0;}
}
 catch {}
 // Scans columns 1–30 and rows 1–30 (A1:AD30, 900 cells). Null cells are skipped before ToString
 // is called.
 column = 1;
while (column <= 30)
{
 row = 1;
while (row <= 30)
{
 if (( ((Range) ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row,column]).Value) != null)
{
 if (( ((Range) ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).Cells[row,column]).Value).ToString() == "SINDRO E-FACTURA")
{
 return 0;}
}
row++;}
column++;}
// The detail is three times the score. For example, a full 10 reports "30".
if (ResultReporter.Report(taskId, score, (score + score + score).ToString().Trim())) return 1;}
}
return 0;
}
/// <summary>
/// Passes when row 2 is within 0.1 point of 36. For example, 36.05 gives score 1 and detail "1",
/// while 36.2 gives 0.
/// </summary>
public static int ValidateRowHeight(int taskId)
{
 int score = 0;
 if (ExcelHost.Application2.Workbooks.Count > 0)
{
 if (ExcelHost.ActiveWorkbook != null)
{
 if (Math.Abs(double.Parse(( ((Range) ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).Rows[2]).Height).ToString()) - 36) <= 0.1)
{
 score+= 1;}
if (ResultReporter.Report(taskId, score, (score).ToString().Trim())) return 1;}
}
return 0;
}
/// <summary>
/// Quote characters are stripped from both sides before each comparison, so they never affect a
/// match. The shorter A1 literal is accepted only when StateHolder.ChartType is 10001.
/// </summary>
public static int ValidateHeaderFormulas(int taskId)
{
 int score = 0;
 string formula = "";
 if (ExcelHost.Application2.Workbooks.Count > 0)
{
 if (ExcelHost.ActiveWorkbook != null)
{
 formula = ((Range) ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).Cells[1,1]).FormulaR1C1.ToString();
 if (formula.Replace("\"", "") == "A1 паветрап .ml fdp .tnemucod lmtx dezilaitini elif yM".Replace("\"", "") ||
formula.Replace("\"", "") == "A1 паветрап .ml fdp .tnemucod lmtx dezilaitini elif yM".Replace("\"", "") ||
(StateHolder.ChartType == 10001 && formula.Replace("\"", "") == "A1 паветрап .ml"))
{
 // C116 and C117 are checked only after A1 matches. The score is all-or-nothing: three gates
 // passing give 3, and the detail "6" is twice the score. Otherwise the detail is "0".
 if (( ((Range) ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).Cells[116,3]).FormulaR1C1).ToString().Replace("\"", "") == "C116 tluser esnopser".Replace("\"", ""))
{
 if (( ((Range) ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).Cells[117,3]).FormulaR1C1).ToString().Replace("\"", "") == "C117 tluser esnopser".Replace("\"", ""))
{
 score++;
score++;
score++;}
}
}
if (ResultReporter.Report(taskId, score, (score + score).ToString().Trim())) return 1;}
}
return 0;
}
/// <summary>
/// Compares E116's quote-stripped R1C1 formula with one literal. The detail is three times the
/// score, so it is "3" or "0".
/// </summary>
public static int ValidateSummaryCell(int taskId)
{
 int score = 0;
 if (ExcelHost.Application2.Workbooks.Count > 0)
{
 if (ExcelHost.ActiveWorkbook != null)
{
 if (( ((Range) ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).Cells[116,5]).FormulaR1C1).ToString().Replace("\"", "") == "E116 ризврижольтсирвуй телевиднаколирп".Replace("\"", ""))
{
 score+= 1;}
if (ResultReporter.Report(taskId, score, (score + score + score).ToString().Trim())) return 1;}
}
return 0;
}
/// <summary>
/// Checks E117 only if E116 matches, so the score is 0, 1 or 2.
/// </summary>
public static int ValidateSummaryNote(int taskId)
{
 int score = 0;
 string detail = "";
 if (ExcelHost.Application2.Workbooks.Count > 0)
{
 if (ExcelHost.ActiveWorkbook != null)
{
 if (( ((Range) ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).Cells[116,5]).FormulaR1C1).ToString().Replace("\"", "") == "E116 ризврижольтсирвуй телевиднареыба".Replace("\"", ""))
{
 score+= 1;
if (( ((Range) ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).Cells[117,5]).FormulaR1C1).ToString().Replace("\"", "") == "E117 ризврижольтсирвуй телевиднареыба".Replace("\"", ""))
{
 // The detail carries E117's quote-stripped formula only when both cells match; otherwise it stays
 // empty.
 detail = ( ((Range) ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).Cells[117,5]).FormulaR1C1).ToString().Replace("\"", "");
score+= 1;}
}
if (ResultReporter.Report(taskId, score, (detail).ToString().Trim())) return 1;}
}
return 0;
}
/// <summary>
/// The first sheet's Zoom must read "85" before the second sheet's "200" is checked. When Zoom is
/// False (fit to pages), its text never matches.
/// </summary>
public static int ValidatePageZoom(int taskId)
{
 int score = 0;
 string detail = "";
 if (ExcelHost.Application2.Workbooks.Count > 0)
{
 if (ExcelHost.ActiveWorkbook != null)
{
 if (( ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).PageSetup.Zoom).ToString() == "85")
{
 score+= 1;
if (( ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[2]).PageSetup.Zoom).ToString() == "200")
{
 // The detail is "200" only on a full pass, and empty otherwise.
 detail = ( ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[2]).PageSetup.Zoom).ToString();
score+= 1;}
}
if (ResultReporter.Report(taskId, score, (detail).ToString().Trim())) return 1;}
}
return 0;
}
/// <summary>
/// StateHolder.AccessVersion picks the sheets. "kla", "rus" and "smi" each select two sheets by
/// name, and any other value uses positions 1 and 2. The first sheet needs the left footer "01001";
/// the second sheet's right footer "01002" is checked only after that passes.
/// </summary>
public static int ValidatePageFooters(int taskId)
{
 int score = 0;
 if (ExcelHost.Application2.Workbooks.Count > 0)
{
 if (ExcelHost.ActiveWorkbook != null)
{
 if (StateHolder.AccessVersion == "kla")
{
 if (( ((Worksheet) ExcelHost.ActiveWorkbook.Sheets["алк"]).PageSetup.LeftFooter.ToString()) == "01001"
)
{
 score+= 1;
if (( ((Worksheet) ExcelHost.ActiveWorkbook.Sheets["машыгэ"]).PageSetup.RightFooter.ToString()) == "01002"
)
{
 score+= 1;}
}
}
else
{
 if (StateHolder.AccessVersion == "rus")
{
 if (( ((Worksheet) ExcelHost.ActiveWorkbook.Sheets["август"]).PageSetup.LeftFooter.ToString()) == "01001"
)
{
 score+= 1;
if (( ((Worksheet) ExcelHost.ActiveWorkbook.Sheets["сентябрь"]).PageSetup.RightFooter.ToString()) == "01002"
)
{
 score+= 1;}
}
}
else
{
 if (StateHolder.AccessVersion == "smi")
{
 if (( ((Worksheet) ExcelHost.ActiveWorkbook.Sheets["январ"]).PageSetup.LeftFooter.ToString()) == "01001"
)
{
 score+= 1;
if (( ((Worksheet) ExcelHost.ActiveWorkbook.Sheets["феваральзь"]).PageSetup.RightFooter.ToString()) == "01002"
)
{
 score+= 1;}
}
}
else
{
 if (( ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[1]).PageSetup.LeftFooter.ToString()) == "01001"
)
{
 score+= 1;
if (( ((Worksheet) ExcelHost.ActiveWorkbook.Sheets[2]).PageSetup.RightFooter.ToString()) == "01002"
)
{
 score+= 1;}
}
}
}
}
// The detail is twice the score. For example, both footers matching give "4".
if (ResultReporter.Report(taskId, score, (score + score).ToString().Trim())) return 1;}
}
return 0;
}
/// <summary>
/// Passes when the first worksheet's first shape has its top-left corner in cell A1.
/// </summary>
public static int ValidateShapeAnchor(int taskId)
{
 int score = 0;
 string detail = "";
 if (ExcelHost.Application2.Workbooks.Count > 0)
{
 if (ExcelHost.ActiveWorkbook != null)
{
 // A first worksheet without a shape earns nothing; the address is requested in A1 style without
 // absolute markers.
 if (((Worksheet) ExcelHost.ActiveWorkbook.Worksheets[1]).Shapes.Count > 0 && ( ((Worksheet) ExcelHost.ActiveWorkbook.Worksheets[1]).Shapes.Item(1).TopLeftCell.get_Address(false, false, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing)).ToString() == "A1")
{
 // The address is read again for the detail, which is "A1" on a pass and empty otherwise.
 detail = ( ((Worksheet) ExcelHost.ActiveWorkbook.Worksheets[1]).Shapes.Item(1).TopLeftCell.get_Address(false, false, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, System.Type.Missing, System.Type.Missing)).ToString();
score+= 1;}
if (ResultReporter.Report(taskId, score, (detail).ToString().Trim())) return 1;}
}
return 0;
}
}
}
