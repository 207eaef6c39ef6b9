using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace Validation
{
    /// <summary>
    /// Holds the Excel application and the workbooks the checks read.
    /// </summary>
    internal static partial class ExcelHost
    {
        public static Excel.Application Application2;
        public static Excel.Workbook ActiveWorkbook;
        public static Excel.Workbook OtherWorkbook;
        public static Excel.Workbook TargetWorkbook;
        public static Excel.Workbook ReferenceWorkbook;
        public static Excel.Workbook SourceWorkbook;
        public static Excel.Workbook SecondaryWorkbook;
        public static Excel.Workbook ResultWorkbook;
    }
}
