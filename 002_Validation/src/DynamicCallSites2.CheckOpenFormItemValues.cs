/*
 * Scores one question by opening an Access form in preview and checking two values read from it
 * through late-bound calls. CheckOpenFormItemValues picks a five-string row by
 * StateHolder.AccessVersion: element 0 names the form, elements 1 and 2 are item keys, and
 * elements 3 and 4 are the values those items must return. ReadOpenFormValue gets each value
 * through GetMember and InvokeMember, which bind by name at runtime.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    partial class DynamicCallSites2
    {
        public static int CheckOpenFormItemValues(int questionNumber)
        {
            int points = 0;
            int correct = 0;
            // Keyed by Access version; a version that is not one of the three keys makes every
            // later lookup throw KeyNotFoundException.
            Dictionary<string, string[]> expected = new Dictionary<string, string[]>();
            expected.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(38365), StringTable.Decode(70965), StringTable.Decode(38380), StringTable.Decode(195619), StringTable.Decode(195622) });
            expected.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(38319), StringTable.Decode(71093), StringTable.Decode(73295), StringTable.Decode(195619), StringTable.Decode(195622) });
            expected.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(38407), StringTable.Decode(100148), StringTable.Decode(71423), StringTable.Decode(192754), StringTable.Decode(195619) });
            // With no application object, no form is opened and nothing is reported; the method
            // returns 0.
            if ((object)DynamicCallSites3.Application2 != null)
            {
                ((Microsoft.Office.Interop.Access._Application)DynamicCallSites3.Application2).DoCmd.OpenForm(expected[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcFormView.acPreview, Type.Missing,
                    Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                if (ReadOpenFormValue(expected[StateHolder.AccessVersion][1]) == expected[StateHolder.AccessVersion][3])
                {
                    // The second item is read only after the first matches, so a full match gives
                    // points 2 and correct 1, reported as the text "1".
                    if (ReadOpenFormValue(expected[StateHolder.AccessVersion][2]) == expected[StateHolder.AccessVersion][4])
                    {
                        correct++;
                        points++;
                        points++;
                    }
                }
                ((Microsoft.Office.Interop.Access._Application)DynamicCallSites3.Application2).DoCmd.Close(Microsoft.Office.Interop.Access.AcObjectType.acForm, expected[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcCloseSave.acSavePrompt);
                // Reached after the form is closed whether or not the values matched; returns 1
                // only when Report returns true, otherwise 0.
                if (ResultReporter.Report(questionNumber, points, correct.ToString().Trim())) { return 1; }
            }
            return 0;
        }

        private static dynamic ReadOpenFormValue(string itemKey)
        {
            // ResultIndexed is passed here and on the next step because each result is indexed
            // right after.
            dynamic openItems = GetMember(DynamicCallSites3.Application2, StringTable.Decode(182909), CSharpBinderFlags.ResultIndexed);
            // Only the first element of the collection is used, and its entries are then indexed
            // by the item key.
            dynamic entries = GetMember((object)openItems[(object)0], StringTable.Decode(182892), CSharpBinderFlags.ResultIndexed);
            dynamic entry = GetMember((object)entries[(object)itemKey], StringTable.Decode(195625), CSharpBinderFlags.None);
            return InvokeMember((object)entry, StringTable.Decode(182977));
        }

        private static dynamic GetMember(object target, string name, CSharpBinderFlags flags)
        {
            // A new call site is built on each call, so no binding is reused between reads.
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Microsoft.CSharp.RuntimeBinder.Binder.GetMember(flags, name, typeof(DynamicCallSites2),
                    new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static dynamic InvokeMember(object target, string name)
        {
            // The target is the only argument, so the member is invoked with no parameters.
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
                Microsoft.CSharp.RuntimeBinder.Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2),
                    new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }
    }
}
