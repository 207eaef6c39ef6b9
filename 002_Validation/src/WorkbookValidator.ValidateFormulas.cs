/*
 * Checks a formula answer in the first worksheet of the active workbook and reports pass or fail
 * for a question. Cell A1's formula is compared with the array formula of E10, with text read
 * through a member chain on E10 by runtime-bound names, and with a decoded string after
 * normalizing.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Excel=Microsoft.Office.Interop.Excel;
namespace Validation{
internal partial class WorkbookValidator{
public static int ValidateFormulas (int questionId){
int score = 0;
Excel.Worksheet @as = (Excel.Worksheet)ExcelHost.ActiveWorkbook.Worksheets[1];

Excel.Range e = (Excel.Range)@as.Cells[1, 1];

Excel.Range k = (Excel.Range)@as.Cells[10 , 5];

// && short-circuits, so the dynamic lookups run only when A1 matches E10's array formula; score
// ends as 0 or 1.
if(e.Formula.ToString() == k.FormulaArray.ToString() && (dynamic)InvokeMemberByName(GetMemberByName(GetMemberByName(k, StringTable.Decode(448937)), StringTable.Decode(327730)), StringTable.Decode(182977)) == e.Formula.ToString() && FormulaParser.Normalize(e.Formula.ToString()) == StringTable.Decode(449145)){score++;}
// The reported string is score+66, so 66 on fail and 67 on pass. The return value follows
// RecordResult, not score.
if(ResultReporter.Report(questionId, score , (score+66).ToString())){return 1;}else{return 0;}
}

private static object GetMemberByName(object target, string memberName){
// Binds a property or field read by name at runtime; an unknown name throws
// RuntimeBinderException.
CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, memberName, typeof(WorkbookValidator), new[]{CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)}));
return site.Target(site, target);
}

private static object InvokeMemberByName(object target, string memberName){
// Invokes a method with no arguments by name; the single argument info describes only the target.
CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, memberName, null, typeof(WorkbookValidator), new[]{CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)}));
return site.Target(site, target);
}
}
}
