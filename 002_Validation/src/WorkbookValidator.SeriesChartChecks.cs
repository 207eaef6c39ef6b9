/*
 * Scores Excel workbook tasks by inspecting the first open workbook through interop. Each method
 * activates that workbook and selects a sheet. It then reads either the first shape's chart or
 * cells on the active sheet, and compares chart settings, series formulas or cell formulas against
 * expected values. Expected strings are assembled from StringTable fragments, with the second
 * sheet's name spliced in. The score and a detail string go to ResultReporter.Report. A method
 * returns 1 only when Report returns true; a missing workbook, a false report or any exception
 * caught by its empty catch yields 0.
 */
namespace Validation{using System;using System.Collections.Generic;using System.Linq;using System.Text; 
using System.Management; 
using System.Windows;using System.Net.NetworkInformation;using System.Windows.Controls;using System.Drawing;using System.Data; 
using System.Threading;  
partial class WorkbookValidator{public static int CheckPieChartLayout(int taskId) {try
{
// Both increments happen together, so this check reports either 0 or 2.
int score=0;
string detail="";
// A failed activation is swallowed, so the checks below run against whatever workbook ExcelHost
// reports as active.
if (ExcelHost.Application2.Workbooks.Count>0 && ExcelHost.ActiveWorkbook!=null){try {ExcelHost.Application2.Workbooks[1].Activate();}catch{}
ExcelHost.ActiveWorkbook.Sheets[2].Select();
Microsoft.Office.Interop.Excel.Shape shape=ExcelHost.ActiveWorkbook.Sheets[2].Shapes.Item(1);
// Selecting the first shape on the second sheet makes it the window's ActiveChart, which the next
// line reads.
shape.Select();
var chart=ExcelHost.Application2.Windows[1].ActiveChart;
// Passing requires a pie chart with no legend and a plot area whose top and left are both within 5
// points of the origin. The code then assigns the plot area twice the shape's width and height. It
// passes only if each size ends within 10 of its previous value. For example, an old width of 290
// that reads back as 295 differs by 5 and passes. This assignment changes the chart being graded.
// detail holds the legend flag text.
if(chart.ChartType==Microsoft.Office.Interop.Excel.XlChartType.xlPie && chart.HasLegend==false){detail=chart.HasLegend.ToString();if (chart.PlotArea.Top<=5){if (chart.PlotArea.Left<=5){double oldWidth=0;double oldHeight=0;oldWidth=chart.PlotArea.Width ;oldHeight=chart.PlotArea.Height ;chart.PlotArea.Width =shape.Width*2;chart.PlotArea.Height =shape.Height*2;if (Math.Abs(chart.PlotArea.Width-oldWidth)<=10){if (Math.Abs(chart.PlotArea.Height-oldHeight)<=10){score+=1;score+=1;}}}}}
// Report receives the flag text as detail; the method returns 1 only when Report accepts.
if (ResultReporter.Report(taskId,score,detail.ToString().Trim())){return 1;}}}
catch{
}
// Reached when there is no workbook, an exception was swallowed, or Report returned false.
return 0;}
public static int CheckTwoSeriesChart(int taskId) {try
{
int score=0;
string detail="";
string sheetName ="";
if (ExcelHost.Application2.Workbooks.Count>0 && ExcelHost.ActiveWorkbook!=null){
ExcelHost.Application2.Workbooks[1].Activate();
ExcelHost.ActiveWorkbook.Sheets[1].Select();
// The chart sits on the first sheet, but its series formulas reference data by the second sheet's
// name.
sheetName=ExcelHost.ActiveWorkbook.Sheets[2].Name;
// The chart is read directly from the shape, with no selection or ActiveChart involved.
Microsoft.Office.Interop.Excel.Chart chart=ExcelHost.ActiveWorkbook.Sheets[1].Shapes.Item(1).Chart;
Microsoft.Office.Interop.Excel.SeriesCollection series=(Microsoft.Office.Interop.Excel.SeriesCollection)chart.SeriesCollection();
// Needs a 3D column chart with exactly two series. Each series formula must equal the assembled
// string character for character. The series differ in their second and last fragments and share
// their middle one. detail becomes the count only once the count matches. The score is 0 or 1.
if(chart.ChartType==Microsoft.Office.Interop.Excel.XlChartType.xl3DColumn){if(series.Count==2){detail=series.Count.ToString();if(series.Item(1).Formula.ToString()==StringTable.Decode(349101)+sheetName+StringTable.Decode(401901)+sheetName+StringTable.Decode(401914)+sheetName+StringTable.Decode(401937)){if(series.Item(2).Formula.ToString()==StringTable.Decode(349101)+sheetName+StringTable.Decode(401964)+sheetName+StringTable.Decode(401914)+sheetName+StringTable.Decode(401977))score+=1;}}}
// The detail passed to Report is "2" or empty.
if (ResultReporter.Report(taskId,score,detail.ToString().Trim())){return 1;}}}
catch{
}
return 0;}
public static int CheckFourSeriesChart(int taskId) {try
{
int score=0;
string detail="";
string sheetName ="";
if (ExcelHost.Application2.Workbooks.Count>0){
if (ExcelHost.ActiveWorkbook!=null){
ExcelHost.Application2.Workbooks[1].Activate();
ExcelHost.ActiveWorkbook.Sheets[1].Select();
sheetName=ExcelHost.ActiveWorkbook.Sheets[2].Name;
Microsoft.Office.Interop.Excel.Chart chart=ExcelHost.ActiveWorkbook.Sheets[1].Shapes.Item(1).Chart;
Microsoft.Office.Interop.Excel.SeriesCollection series=(Microsoft.Office.Interop.Excel.SeriesCollection)chart.SeriesCollection();
// The first three series must match exact assembled formulas. The fourth accepts either of two
// forms, and the second form has one fewer sheet-name insertion. All four must hold for the single
// point.
if(chart.ChartType==Microsoft.Office.Interop.Excel.XlChartType.xl3DColumn){if(series.Count==4){detail=series.Count.ToString();if(series.Item(1).Formula.ToString()==StringTable.Decode(349101)+sheetName+StringTable.Decode(401901)+sheetName+StringTable.Decode(401914)+sheetName+StringTable.Decode(401937)){if(series.Item(2).Formula.ToString()==StringTable.Decode(349101)+sheetName+StringTable.Decode(401964)+sheetName+StringTable.Decode(401914)+sheetName+StringTable.Decode(401977)){if(series.Item(3).Formula.ToString()==StringTable.Decode(349101)+sheetName+StringTable.Decode(402004)+sheetName+StringTable.Decode(401914)+sheetName+StringTable.Decode(402017)){if(series.Item(4).Formula.ToString()==StringTable.Decode(349101)+sheetName+StringTable.Decode(402044)+sheetName+StringTable.Decode(401914)+sheetName+StringTable.Decode(402057) || series.Item(4).Formula.ToString()==StringTable.Decode(349101)+sheetName+StringTable.Decode(402084)+sheetName+StringTable.Decode(402057)){score+=1;}}}}}}
// The detail passed is six times the score as text, so "0" or "6".
if (ResultReporter.Report(taskId,score,(score+score+score+score+score+score).ToString().Trim())){return 1;}}}}
catch{
}
return 0;}
public static int CheckThreeSeriesChart(int taskId) {try
{
int score=0;
string detail="";
string sheetName ="";
if (ExcelHost.Application2.Workbooks.Count>0){
if (ExcelHost.ActiveWorkbook!=null){
ExcelHost.Application2.Workbooks[1].Activate();
ExcelHost.ActiveWorkbook.Sheets[1].Select();
sheetName=ExcelHost.ActiveWorkbook.Sheets[2].Name;
Microsoft.Office.Interop.Excel.Chart chart=ExcelHost.ActiveWorkbook.Sheets[1].Shapes.Item(1).Chart;
Microsoft.Office.Interop.Excel.SeriesCollection series=(Microsoft.Office.Interop.Excel.SeriesCollection)chart.SeriesCollection();
// Each of the three expected formulas inserts the sheet name four times. The formulas share the
// second and third fragments and differ in the first and last pieces.
if(chart.ChartType==Microsoft.Office.Interop.Excel.XlChartType.xl3DColumn){if(series.Count==3){detail=series.Count.ToString();if(series.Item(1).Formula.ToString()==StringTable.Decode(349101)+sheetName+StringTable.Decode(402099)+sheetName+StringTable.Decode(402114)+sheetName+StringTable.Decode(402137)+sheetName+StringTable.Decode(402154)+sheetName+StringTable.Decode(402177)){if(series.Item(2).Formula.ToString()==StringTable.Decode(349101)+sheetName+StringTable.Decode(402196)+sheetName+StringTable.Decode(402114)+sheetName+StringTable.Decode(402137)+sheetName+StringTable.Decode(402211)+sheetName+StringTable.Decode(402234)){if(series.Item(3).Formula.ToString()==StringTable.Decode(349101)+sheetName+StringTable.Decode(402253)+sheetName+StringTable.Decode(402114)+sheetName+StringTable.Decode(402137)+sheetName+StringTable.Decode(402268)+sheetName+StringTable.Decode(402291)){score+=1;}}}}}
if (ResultReporter.Report(taskId,score,detail.ToString().Trim())){return 1;}}}}
catch{
}
return 0;}
public static int CheckColumnChartOverlap(int taskId) {try
{
int score=0;
string detail="";
string sheetName ="";
if (ExcelHost.Application2.Workbooks.Count>0 && ExcelHost.ActiveWorkbook!=null){
ExcelHost.Application2.Workbooks[1].Activate();
sheetName=ExcelHost.ActiveWorkbook.Sheets[2].Name;
// Starts as the second sheet's name, so a failing check reports that name instead of a count.
detail=sheetName;
ExcelHost.ActiveWorkbook.Sheets[1].Select();
// Selecting the shape makes it ActiveChart for the window read on the next line.
ExcelHost.ActiveWorkbook.Sheets[1].Shapes.Item(1).Select();
Microsoft.Office.Interop.Excel.Chart chart=ExcelHost.Application2.Windows[1].ActiveChart;
Microsoft.Office.Interop.Excel.SeriesCollection series=(Microsoft.Office.Interop.Excel.SeriesCollection)chart.SeriesCollection();
// Requires a clustered column chart whose first chart group has overlap exactly 40 and gap width
// exactly 60. It must also have three series. Compared with CheckFourSeriesChart, the leading
// fragments of the first three series appear in reverse order. The tails of series 1 and 3 differ
// from those in that method.
if(chart.ChartType==Microsoft.Office.Interop.Excel.XlChartType.xlColumnClustered){Microsoft.Office.Interop.Excel.ChartGroups groups=(Microsoft.Office.Interop.Excel.ChartGroups)chart.ChartGroups();if(groups.Item(1).Overlap==40){if(groups.Item(1).GapWidth==60){if(series.Count==3){if(series.Item(1).Formula.ToString()==StringTable.Decode(349101)+sheetName+StringTable.Decode(402004)+sheetName+StringTable.Decode(401914)+sheetName+StringTable.Decode(402310)){if(series.Item(2).Formula.ToString()==StringTable.Decode(349101)+sheetName+StringTable.Decode(401964)+sheetName+StringTable.Decode(401914)+sheetName+StringTable.Decode(401977)){if(series.Item(3).Formula.ToString()==StringTable.Decode(349101)+sheetName+StringTable.Decode(401901)+sheetName+StringTable.Decode(401914)+sheetName+StringTable.Decode(402337)){detail=series.Count.ToString();score+=1;}}}}}}}
if (ResultReporter.Report(taskId,score,detail.ToString().Trim())){return 1;}}}
catch{
}
return 0;}
 public static int CheckHeaderCells2(int taskId) { 
 
try { 
int score=0; 
string valueType =""; 
 
if(ExcelHost.Application2.Workbooks.Count>0 ) 
{if(ExcelHost.ActiveWorkbook!=null ) 
{valueType=((Microsoft.Office.Interop.Excel.Range) ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[1, 1]).Value.GetType().ToString();if(valueType.ToLower()== StringTable.Decode(376284).ToLower() || StateHolder.ChartType==10000 || StateHolder.ChartType==10001 ){valueType=StringTable.Decode(376284); 
// A2's formula and the expected text both have one decoded fragment removed before comparing.
if(((Microsoft.Office.Interop.Excel.Range) ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[2, 1]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656),"")== StringTable.Decode(376315).Replace(StringTable.Decode(20656),"") ) 
{if(((Microsoft.Office.Interop.Excel.Range) ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[3, 1]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656),"")== StringTable.Decode(402364).Replace(StringTable.Decode(20656),"") || ((Microsoft.Office.Interop.Excel.Range) ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[3, 1]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656),"")== StringTable.Decode(402393) ){if(((Microsoft.Office.Interop.Excel.Range) ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[3, 1]).NumberFormat.ToString().Contains(StringTable.Decode(346354)) )score+=1;}}} 
if (ResultReporter.Report(taskId,score,valueType.ToString().Trim())) {return 1; }}}} catch {} 
 return 0;} 
 public static int CountMatchingRows2(int taskId) { 
 
try { 
int score=0; int row=0; 
 
if(ExcelHost.Application2.Workbooks.Count>0 ) 
{if(ExcelHost.ActiveWorkbook!=null ) 
{ score=0;for ( row=2; row<=21; row++ ){if(((Microsoft.Office.Interop.Excel.Range) ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[row, 2]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656),"")== StringTable.Decode(402434).Replace(StringTable.Decode(20656),"") )score+=1;if(((Microsoft.Office.Interop.Excel.Range) ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[row, 3]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656),"")== StringTable.Decode(402459).Replace(StringTable.Decode(20656),"") )score+=1;if(((Microsoft.Office.Interop.Excel.Range) ((Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.ActiveSheet).Cells[row, 4]).FormulaR1C1.ToString().Replace(StringTable.Decode(20656),"")== StringTable.Decode(402488).Replace(StringTable.Decode(20656),"") )score+=1;} 
// The detail is triple the score, so a score of 56 reports "168".
if (ResultReporter.Report(taskId,score,(score+score+score).ToString().Trim())) {return 1; }}}} catch {} 
 // Reached when there is no workbook, an exception was swallowed, or Report returned false.
 return 0;} 
 
} 
 
} 
