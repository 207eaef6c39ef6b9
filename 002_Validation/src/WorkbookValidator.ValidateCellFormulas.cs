/*
 * Checks fixed cells on the active workbook's first worksheet and reports a pass or fail score.
 * ValidateCellFormulas reads three cells, tests their formulas and values in one combined
 * condition, then passes the score to ResultReporter. The two private helpers read properties and
 * call methods by name through late-bound reflection, with the names taken from StringTable.
 */
namespace Validation
{
    partial class WorkbookValidator
    {
        public static int ValidateCellFormulas(int index)
        {
            int answer = 0;
            Microsoft.Office.Interop.Excel.Worksheet ws = (Microsoft.Office.Interop.Excel.Worksheet)((Microsoft.Office.Interop.Excel._Workbook)ExcelHost.ActiveWorkbook).Worksheets[1];
            // Cells takes row then column, both 1-based, so r1, r2 and r3 are E2, F5 and F6.
            Microsoft.Office.Interop.Excel.Range r1 = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ws).Cells[2, 5];
            Microsoft.Office.Interop.Excel.Range r2 = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ws).Cells[5, 6];
            Microsoft.Office.Interop.Excel.Range r3 = (Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel._Worksheet)ws).Cells[6, 6];

            //Condition
            if (r1.Formula.ToString() == r2.FormulaArray.ToString()
                && Equals(InvokeComMethod(GetComProperty(GetComProperty(r2, StringTable.Decode(448937)), StringTable.Decode(327730)), StringTable.Decode(182977)), r1.Formula.ToString())
                && FormulaParser.Normalize(r1.Formula.ToString()).StartsWith("=")
                && FormulaParser.Normalize(r1.Formula.ToString()).Contains("VLOOKUP")
                && r2.get_Value(System.Type.Missing).ToString() == "1"
                && r3.get_Value(System.Type.Missing) == null)
            {
                // The single increment needs every test to hold, so answer ends as 0 or 1.
                answer++;
            }


            //return the answer
            if (ResultReporter.Report(index, answer, (answer + 53).ToString()))
            {
                // The third argument is answer plus 53, so Report gets "53" on a fail and "54" on
                // a pass.
                return 1;
            }
            else
            {
                return 0;
            }
        }

        private static object GetComProperty(object target, string name)
        {
            // Reads a public instance property by name, passing no arguments.
            return target.GetType().InvokeMember(name, System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, target, null);
        }

        private static object InvokeComMethod(object target, string name)
        {
            // Calls a public instance method by name with no arguments and returns its result.
            return target.GetType().InvokeMember(name, System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, target, null);
        }
    }
}
