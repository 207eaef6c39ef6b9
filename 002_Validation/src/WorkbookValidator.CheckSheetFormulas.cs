/*
 * Grades one question by inspecting two cells on the first worksheet of the active Excel workbook
 * and then passing the result to ResultReporter.Report. The expected formula prefix and cell
 * values are chosen by StateHolder.AccessVersion. GetMember and InvokeMember read properties and
 * call methods by string name through the C# runtime binder.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Web;
using System.Reflection;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
namespace Validation
{
    partial class WorkbookValidator
    {
        /// <summary>
        /// The score is 0 or 1, and the method returns 1 only when Report returns true, whatever
        /// the score.
        /// </summary>
        public static int CheckSheetFormulas(int questionNumber)
        {
            int score = 0;
            // Each key maps to three strings: [0] is the expected formula prefix, [1] the value of
            // D3 and [2] the value of E19.
            Dictionary<string, string[]> correctFormula = new Dictionary<string, string[]>();
            correctFormula.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(448995), StringTable.Decode(203259), StringTable.Decode(423224) });
            correctFormula.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(449018), StringTable.Decode(203353), StringTable.Decode(423224) });
            correctFormula.Add(StringTable.Decode(2012), new string[] { StringTable.Decode(449045), StringTable.Decode(449074), StringTable.Decode(423224) });
            // Interop collections are one-based, so index 1 is the first sheet.
            Microsoft.Office.Interop.Excel.Worksheet a = (Microsoft.Office.Interop.Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];
            Microsoft.Office.Interop.Excel.Range b = (Microsoft.Office.Interop.Excel.Range)a.Cells[3, 4];
            Microsoft.Office.Interop.Excel.Range c = (Microsoft.Office.Interop.Excel.Range)a.Cells[19, 5];
            // Every test must pass, and && short-circuits, so the dictionary lookups run only
            // after the first two tests succeed; an unknown version key then throws
            // KeyNotFoundException.
            if (b.Formula.ToString() == c.FormulaArray.ToString() && InvokeMember(GetMember(GetMember(c, StringTable.Decode(448937)), StringTable.Decode(327730)), StringTable.Decode(182977)) == b.Formula.ToString() && FormulaParser.Normalize(b.Formula.ToString()).StartsWith(StringTable.Decode(449089) + correctFormula[StateHolder.AccessVersion][0]) && b.get_Value(Type.Missing).ToString() == correctFormula[StateHolder.AccessVersion][1] && c.get_Value(Type.Missing).ToString() == correctFormula[StateHolder.AccessVersion][2])
            {
                score++;
            }
            // Report gets score plus 94 as text, so a score of 1 gives "95".
            if (ResultReporter.Report(questionNumber, score, (score+94).ToString())) { return 1; } else { return 0; }
        }

        /// <summary>
        /// Works like a dynamic property read, target.name, with the member resolved at run time.
        /// </summary>
        private static dynamic GetMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.GetMember(CSharpBinderFlags.None, name, typeof(WorkbookValidator), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// Calls a parameterless method by name; the single argument info describes only the
        /// receiver.
        /// </summary>
        private static dynamic InvokeMember(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(WorkbookValidator), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }
    }
}
