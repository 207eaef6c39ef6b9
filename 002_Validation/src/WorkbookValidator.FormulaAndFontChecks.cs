/*
 * Two checks read the active Excel workbook, set num to 1 on a pass or leave it 0, and pass num to
 * ResultReporter.Report, returning 1 when Report returns true and 0 otherwise.
 * CountMatchingFormulas compares formulas in two cells of the first worksheet, while
 * CheckSheetFormatting compares cell A1 across two selected sheets against expected values chosen
 * by StateHolder.AccessVersion.
 */
using System;
using System.Windows;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using Microsoft.Office.Core;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Linq.Expressions;
using System.Data.OleDb;
using System.Data.Sql;

namespace Validation
{
    internal partial class WorkbookValidator
    {
	public static int CountMatchingFormulas(int checkId)
{
int num = 0; 
// Interop worksheet indexes are 1-based, so [1] is the first sheet.
Worksheet workSheet = (Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];
	// Cells takes row then column, so these are A1 and E10.
	Microsoft.Office.Interop.Excel.Range C1 = workSheet.Cells[1, 1];
	Microsoft.Office.Interop.Excel.Range D10 = workSheet.Cells[10, 5];

// The check passes only if A1's formula matches E10's FormulaArray and its Formula, and A1's
// normalized formula is "=D10".
if(C1.Formula.ToString() == D10.FormulaArray.ToString() && ((dynamic)D10).Formula.ToString() == C1.Formula.ToString() && FormulaParser.Normalize(C1.Formula.ToString()) == "=D10")
{ num++;}

// For example, num 1 sends "49" and num 0 sends "48".
if (ResultReporter.Report(checkId, num, (num + 48).ToString()))
return 1;
return 0;
}
	public static int CheckSheetFormatting(int checkId)
{
int num = 0;

// Per the inline comments below, index 0 holds the expected text, 1 the font name, 2 the first
// sheet's name and 3 the second's; an AccessVersion missing from the keys makes the indexer throw
// KeyNotFoundException.
Dictionary<string, string[]> dict = new Dictionary<string, string[]>();

dict.Add("CONGLOMERATE", new string[] { "CENTOCK", "Times New Roman", "12","12"});
dict.Add("Conglomerate", new string[] { "Cochin", "Times New Roman", "21","16"});
dict.Add("CONGRESSIONAL", new string[] { "CONGRESSIONAL", "Times New Roman", "17","18"});

// Any selection other than two sheets leaves num at 0.
if (ExcelHost.Application2.ActiveWindow.SelectedSheets.Count == 2)
{
Worksheet sheet1 = ExcelHost.Application2.ActiveWindow.SelectedSheets[1] as Worksheet;
Worksheet sheet2 = ExcelHost.Application2.ActiveWindow.SelectedSheets[2] as Worksheet;

if(sheet1.Name == dict[StateHolder.AccessVersion][2]) // first sheet name
{
if(sheet2.Name == dict[StateHolder.AccessVersion][3]) // sec sheet name
{
Microsoft.Office.Interop.Excel.Range sheetB1 = (Microsoft.Office.Interop.Excel.Range)sheet1.Cells[1, 1];
Microsoft.Office.Interop.Excel.Range sheetBB1 = (Microsoft.Office.Interop.Excel.Range)sheet2.Cells[1, 1];

if(sheetB1.Font.Name.ToString() == sheetBB1.Font.Name.ToString())
{
if(sheetB1.Font.Name.ToString() == dict[StateHolder.AccessVersion][1]) // first sheet font Name
{
                if (sheetB1.Value.ToString() == sheetBB1.Value.ToString())
                    {
                            // Uppercasing both sides makes the text match case-insensitive.
                            if (sheetB1.Value.ToString().ToUpper() == dict[StateHolder.AccessVersion][0].ToUpper()) // sheet B text
                                {

                                    if (ConvertExtensions.ToBool(sheetB1.Font.Bold) == ConvertExtensions.ToBool(sheetBB1.Font.Bold))
                                    {
                                        if (ConvertExtensions.ToBool(sheetB1.Font.Bold))
                                        {
if (ConvertExtensions.ToDouble(sheetB1.Font.Size) == ConvertExtensions.ToDouble(sheetBB1.Font.Size))
            {
// Bold must be on and the size must be 16 on both sheets.
if (ConvertExtensions.ToDouble(sheetB1.Font.Size) == 16d)
                    {
              num++;
                       }
                                        }
                                    }
                                }
                            }


}
}
}
}
}
}

// A pass sends "68" and a fail sends "67".
if (ResultReporter.Report(checkId, num, (num + 67).ToString()))
return 1;
return 0;
}
}
}
