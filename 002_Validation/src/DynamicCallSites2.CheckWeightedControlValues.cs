/*
 * Opens a form chosen by StateHolder.AccessVersion through the shared Application2 object. It then
 * walks the form's controls by index and adds a weight of 1, 100, 1000 or 10000 for each control
 * whose value equals one of four decoded strings. The total is compared with the expected score
 * stored for that version, and both go to ResultReporter.Report. The helpers reach the form, its
 * control collection, a control and its value through late-bound call sites built with the C#
 * runtime binder.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    partial class DynamicCallSites2
    {
        public static int CheckWeightedControlValues(int questionNumber)
        {
            int index = 0, matches = 0, score = 0;
            // Each entry maps a version key to a form name and an expected weighted score; an
            // AccessVersion outside these three keys makes the lookups below throw
            // KeyNotFoundException.
            Dictionary<string, object[]> formsByVersion = new Dictionary<string, object[]>();
            formsByVersion.Add(StringTable.Decode(1986), new object[] { StringTable.Decode(38365), 12008 });
            formsByVersion.Add(StringTable.Decode(36425), new object[] { StringTable.Decode(38319), 10908 });
            formsByVersion.Add(StringTable.Decode(17179), new object[] { StringTable.Decode(38407), 10908 });
            // With no application instance nothing is opened or reported, and the method returns
            // 0.
            if ((object)DynamicCallSites3.Application2 != null)
            {
                DynamicCallSites3.Application2.DoCmd.OpenForm(formsByVersion[StateHolder.AccessVersion][0]);
                score = 0;
                // The upper bound is the control count minus one, compared dynamically; a count of
                // zero means no iterations and score stays 0.
                for (index = 0; index <= (dynamic)GetControlCount(formsByVersion[StateHolder.AccessVersion][0]) - 1; index++)
                {
                    // The control value is read again for each of the four comparisons. For
                    // example, two controls matching this string and one matching the third give 2
                    // + 1000 = 1002.
                    if ((dynamic)GetControlValue(formsByVersion[StateHolder.AccessVersion][0], index) == StringTable.Decode(57663))
                    {
                        score++;
                    }
                    if ((dynamic)GetControlValue(formsByVersion[StateHolder.AccessVersion][0], index) == StringTable.Decode(26118))
                    {
                        score += 100;
                    }
                    if ((dynamic)GetControlValue(formsByVersion[StateHolder.AccessVersion][0], index) == StringTable.Decode(98061))
                    {
                        score += 1000;
                    }
                    if ((dynamic)GetControlValue(formsByVersion[StateHolder.AccessVersion][0], index) == StringTable.Decode(209079))
                    {
                        score += 10000;
                    }
                }

                // matches becomes 1 only when score equals the entry's second slot, such as 12008
                // for the first version key.
                if (score == (int)formsByVersion[StateHolder.AccessVersion][1])
                {
                    matches++;
                }

                // The text argument is three times matches plus score, so a met target of 10908
                // sends "10911", and a miss sends the score alone.
                if (ResultReporter.Report(questionNumber, score, (matches + matches + matches + score).ToString().Trim()))
                {
                    return 1;
                }
            }
            return 0;
        }

        private static object GetForm(object formName)
        {
            // ResultIndexed lets the returned collection be indexed by the caller, here by form
            // name.
            dynamic forms = GetMemberForWeightedControlValues((object)DynamicCallSites3.Application2, StringTable.Decode(182909), true);
            return forms[formName];
        }

        private static object GetControl(object formName, int index)
        {
            dynamic controls = GetMemberForWeightedControlValues(GetForm(formName), StringTable.Decode(182892), true);
            return controls[index];
        }

        private static object GetControlValue(object formName, int index)
        {
            // Reads a member of the control without indexing, then invokes a named member on that
            // result and returns what it yields.
            return InvokeMemberForWeightedControlValues(GetMemberForWeightedControlValues(GetControl(formName, index), StringTable.Decode(195925), false), StringTable.Decode(182977));
        }

        private static object GetControlCount(object formName)
        {
            return GetMemberForWeightedControlValues(GetMemberForWeightedControlValues(GetForm(formName), StringTable.Decode(182892), false), StringTable.Decode(93794), false);
        }

        private static object GetMemberForWeightedControlValues(object target, string name, bool resultIndexed)
        {
            // A new call site is created for each lookup, bound in the context of
            // DynamicCallSites2 with one argument, the target.
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.GetMember(
                    resultIndexed ? CSharpBinderFlags.ResultIndexed : CSharpBinderFlags.None,
                    name,
                    typeof(DynamicCallSites2),
                    new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static object InvokeMemberForWeightedControlValues(object target, string name)
        {
            // The only argument info describes the receiver, so the named member is called with no
            // arguments and no type arguments.
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Binder.InvokeMember(
                    CSharpBinderFlags.None,
                    name,
                    null,
                    typeof(DynamicCallSites2),
                    new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }
    }
}
