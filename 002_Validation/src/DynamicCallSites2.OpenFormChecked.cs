/*
 * Scores one question against a live Access application held in DynamicCallSites3.Application2. It
 * opens one of two forms, chosen by comparing StateHolder.AccessVersion with decoded strings. It
 * then walks that form's controls through late-bound member reads and calls, and sets score to 1
 * when a control passes two decoded-string tests. ControlCount and ControlAt look the form up by
 * name on every call, so the form must stay open while the loop runs. The score goes to
 * ResultReporter.Report, and the method returns 1 only when Report returns true.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Access;

namespace Validation
{
    partial class DynamicCallSites2
    {
        /// <summary>
        /// When AccessVersion matches neither decoded string, no form is opened and score stays 0,
        /// but Report is still called with that 0.
        /// </summary>
        public static int OpenFormChecked(int questionId)
        {
            // controlIndex is declared outside the loops so both branches share one variable, and
            // score starts at 0 as the value reported when nothing matches.
            int controlIndex = 0, score = 0;
            if (DynamicCallSites3.Application2 != null)
            {
                if (StateHolder.AccessVersion == StringTable.Decode(1986))
                {
                    string formName = StringTable.Decode(38365);
                    // The form must be opened before ControlCount runs, because the count looks
                    // the form up by name. Type.Missing leaves the filter, where-condition and
                    // open-argument parameters at their defaults.
                    DynamicCallSites3.Application2.DoCmd.OpenForm(formName, AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
                    // The bound is re-read from the live form on every pass, so the loop tracks
                    // the form's current control count. A count of zero runs no iterations, and score
                    // stays 0.
                    for (controlIndex = 0; controlIndex <= (dynamic)ControlCount(formName) - 1; controlIndex++)
                    {
                        // Each pass fetches the control afresh by its position through ControlAt,
                        // rather than holding the controls collection.
                        object control = ControlAt(formName, controlIndex);
                        // The first test reads a member of the control, calls a parameterless
                        // method on it and compares the result with a decoded string using dynamic
                        // equality. Controls that fail this test are skipped without touching
                        // score.
                        if ((dynamic)InvokeMemberForOpenFormChecked(GetMemberForOpenFormChecked(control, StringTable.Decode(195925)), StringTable.Decode(182977)) == StringTable.Decode(98061))
                        {
                            // The left side is compared exactly against a lower-cased expected
                            // value, so the form's value must already be lower case to match. The
                            // first match stops the search, so score is only ever 0 or 1.
                            if ((dynamic)InvokeMemberForOpenFormChecked(InvokeMemberForOpenFormChecked(GetMemberForOpenFormChecked(control, StringTable.Decode(44327)), StringTable.Decode(182977)), StringTable.Decode(192349)) == StringTable.Decode(208338).ToLower()) { score += 1; break; }
                        }
                    }
                }
                else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                {
                    string formName = StringTable.Decode(38319);
                    DynamicCallSites3.Application2.DoCmd.OpenForm(formName, AcFormView.acNormal, Type.Missing, Type.Missing, AcFormOpenDataMode.acFormPropertySettings, AcWindowMode.acWindowNormal, Type.Missing);
                    // This is the same control walk as the first branch, on a different form, with
                    // the same count re-read on each pass.
                    for (controlIndex = 0; controlIndex <= (dynamic)ControlCount(formName) - 1; controlIndex++)
                    {
                        object control = ControlAt(formName, controlIndex);
                        if ((dynamic)InvokeMemberForOpenFormChecked(GetMemberForOpenFormChecked(control, StringTable.Decode(195925)), StringTable.Decode(182977)) == StringTable.Decode(98061))
                        {
                            // This is the same value that the first branch compares for equality,
                            // but here it is only captured for the test below.
                            object text = InvokeMemberForOpenFormChecked(InvokeMemberForOpenFormChecked(GetMemberForOpenFormChecked(control, StringTable.Decode(44327)), StringTable.Decode(182977)), StringTable.Decode(192349));
                            // The value goes through a two-argument call, with an empty string as
                            // the second argument, and then through a one-argument call. That
                            // result is the condition itself, so it must convert to bool at run
                            // time or the binder throws.
                            if ((dynamic)InvokeMemberForOpenFormChecked(InvokeMemberForOpenFormChecked(text, StringTable.Decode(192066), StringTable.Decode(20656), ""), StringTable.Decode(192332), StringTable.Decode(208425))) { score += 1; break; }
                        }
                    }
                }
                // The third argument is built from score and the application name. With score = 1 it is
                // "11" + name + "111111" + name, trimmed.
                if (ResultReporter.Report(questionId, score, ((score + score) + DynamicCallSites3.Application2.Name + score + score + score + score + score + score + DynamicCallSites3.Application2.Name).Trim())) return 1;
            }
            // This is reached when Application2 is null or when Report returns false.
            return 0;
        }

        /// <summary>
        /// This walks from the application to an indexed member, picks the form by name, then reads
        /// a count from its controls member. It returns object, so the loop bound is compared
        /// through dynamic.
        /// </summary>
        private static object ControlCount(string formName)
        {
            // ResultIndexed marks this member read as the receiver of the indexer on the next
            // line.
            object forms = GetMemberForOpenFormChecked(DynamicCallSites3.Application2, StringTable.Decode(182909), CSharpBinderFlags.ResultIndexed);
            object form = ((dynamic)forms)[formName];
            object controls = GetMemberForOpenFormChecked(form, StringTable.Decode(182892));
            return GetMemberForOpenFormChecked(controls, StringTable.Decode(93794));
        }

        private static object ControlAt(string formName, int index)
        {
            object forms = GetMemberForOpenFormChecked(DynamicCallSites3.Application2, StringTable.Decode(182909), CSharpBinderFlags.ResultIndexed);
            object form = ((dynamic)forms)[formName];
            // Unlike ControlCount, the controls member is read with ResultIndexed here because it
            // is indexed by position next.
            object controls = GetMemberForOpenFormChecked(form, StringTable.Decode(182892), CSharpBinderFlags.ResultIndexed);
            object control = ((dynamic)controls)[index];
            return control;
        }

        /// <summary>
        /// A new call site is built on every call, so no binding is cached between calls.
        /// typeof(DynamicCallSites2) is the context used for accessibility checks while binding.
        /// </summary>
        private static object GetMemberForOpenFormChecked(object target, string name, CSharpBinderFlags flags = CSharpBinderFlags.None)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(flags, name, typeof(DynamicCallSites2),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static object InvokeMemberForOpenFormChecked(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2),
                    new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// The string argument is flagged UseCompileTimeType, so overload resolution treats it as
        /// string whatever its runtime value.
        /// </summary>
        private static object InvokeMemberForOpenFormChecked(object target, string name, string argument)
        {
            CallSite<Func<CallSite, object, string, object>> site = CallSite<Func<CallSite, object, string, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                    }));
            return site.Target(site, target, argument);
        }

        /// <summary>
        /// Both string arguments bind as string; the target alone is bound by its runtime type.
        /// </summary>
        private static object InvokeMemberForOpenFormChecked(object target, string name, string first, string second)
        {
            CallSite<Func<CallSite, object, string, string, object>> site = CallSite<Func<CallSite, object, string, string, object>>.Create(
                Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2),
                    new[]
                    {
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
                        CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
                    }));
            return site.Target(site, target, first, second);
        }
    }
}
