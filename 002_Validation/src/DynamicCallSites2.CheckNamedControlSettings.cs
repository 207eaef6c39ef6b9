/*
 * Opens a form in the running Access application and checks its controls through late-bound member
 * lookups, then reports a score. CheckNamedControlSettings picks a form name and five comparison
 * strings from a table keyed by the current Access version, tests three named controls, and then
 * walks every control in the form's first section, counting those that pass a chain of property
 * tests. The helpers OpenedForm, NamedControl and FormControl fetch objects through
 * GetMemberForNamedControlSettings and InvokeMemberForNamedControlSettings. The form is opened
 * first, and the helpers then fetch it by name from a collection read off the application object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        /// <summary>
        /// Returns 1 only when ResultReporter.Report accepts the result. When there is no
        /// application object, nothing is reported and it returns 0.
        /// </summary>
        public static int CheckNamedControlSettings(int checkId)
        {
            // k counts loop passes that entered the try block, and matches counts the tests
            // passed.
            int controlIndex = 0, matches = 0, k = 0;
            // Each entry holds six strings. Index 0 is the form name, 1 to 3 are expected control
            // values, and 4 and 5 are compared inside the loop. If StateHolder.AccessVersion is
            // not one of the three keys, the dictionary indexer throws KeyNotFoundException.
            Dictionary<string, string[]> formControlsByVersion = new Dictionary<string, string[]>();
            formControlsByVersion.Add(StringTable.Decode(1986), new string[] { StringTable.Decode(48804), StringTable.Decode(48207), StringTable.Decode(47500), StringTable.Decode(48222), StringTable.Decode(196927), StringTable.Decode(196948) });
            formControlsByVersion.Add(StringTable.Decode(36425), new string[] { StringTable.Decode(48575), StringTable.Decode(48187), StringTable.Decode(47460), StringTable.Decode(48196), StringTable.Decode(196955), StringTable.Decode(196976) });
            formControlsByVersion.Add(StringTable.Decode(17179), new string[] { StringTable.Decode(49007), StringTable.Decode(48231), StringTable.Decode(47536), StringTable.Decode(48236), StringTable.Decode(196983), StringTable.Decode(197006) });
            if ((object)DynamicCallSites3.Application2 != null)
            {
                // matches starts at 1 once an application is present, so its maximum is 1 plus 3 named
                // controls plus any further matching controls.
                matches = 1;
                ((Microsoft.Office.Interop.Access._Application)DynamicCallSites3.Application2).DoCmd.OpenForm(formControlsByVersion[StateHolder.AccessVersion][0], Microsoft.Office.Interop.Access.AcFormView.acNormal, Type.Missing, Type.Missing, Microsoft.Office.Interop.Access.AcFormOpenDataMode.acFormPropertySettings, Microsoft.Office.Interop.Access.AcWindowMode.acWindowNormal, Type.Missing);
                // Fetches the control by its expected name, reads a member, calls a method on it,
                // and counts a match when the result equals that same name. These three tests sit
                // outside the try, so a missing control throws out of the method.
                if ((dynamic)InvokeMemberForNamedControlSettings(GetMemberForNamedControlSettings(NamedControl(formControlsByVersion[StateHolder.AccessVersion][0], formControlsByVersion[StateHolder.AccessVersion][1]), StringTable.Decode(116290), false), StringTable.Decode(182977)) == formControlsByVersion[StateHolder.AccessVersion][1]) matches++;
                if ((dynamic)InvokeMemberForNamedControlSettings(GetMemberForNamedControlSettings(NamedControl(formControlsByVersion[StateHolder.AccessVersion][0], formControlsByVersion[StateHolder.AccessVersion][2]), StringTable.Decode(116290), false), StringTable.Decode(182977)) == formControlsByVersion[StateHolder.AccessVersion][2]) matches++;
                if ((dynamic)InvokeMemberForNamedControlSettings(GetMemberForNamedControlSettings(NamedControl(formControlsByVersion[StateHolder.AccessVersion][0], formControlsByVersion[StateHolder.AccessVersion][3]), StringTable.Decode(116290), false), StringTable.Decode(182977)) == formControlsByVersion[StateHolder.AccessVersion][3]) matches++;
                k = 0;
                controlIndex = 0;
                // The bound is a control count read from the first section. It is looked up again
                // through fresh call sites on every pass, and controlIndex runs from 0 to that
                // count minus 1. If the section is empty, the body never runs.
                while (controlIndex <= (dynamic)GetMemberForNamedControlSettings(GetMemberForNamedControlSettings(((dynamic)GetMemberForNamedControlSettings(OpenedForm(formControlsByVersion[StateHolder.AccessVersion][0]), StringTable.Decode(20856), true))[0], StringTable.Decode(182892), false), StringTable.Decode(93794), false) - 1)
                {
                    // A binder or COM failure on any probe skips only this control. k has already
                    // been incremented, and controlIndex still advances because its increment
                    // follows the catch.
                    try
                    {
                        k++;
                        // Excludes controls whose value for this member equals any of the three
                        // expected strings. Such controls are never counted in the loop.
                        if ((dynamic)InvokeMemberForNamedControlSettings(GetMemberForNamedControlSettings(FormControl(formControlsByVersion[StateHolder.AccessVersion][0], controlIndex), StringTable.Decode(134116), false), StringTable.Decode(182977)) != formControlsByVersion[StateHolder.AccessVersion][1]
                            && (dynamic)InvokeMemberForNamedControlSettings(GetMemberForNamedControlSettings(FormControl(formControlsByVersion[StateHolder.AccessVersion][0], controlIndex), StringTable.Decode(134116), false), StringTable.Decode(182977)) != formControlsByVersion[StateHolder.AccessVersion][2]
                            && (dynamic)InvokeMemberForNamedControlSettings(GetMemberForNamedControlSettings(FormControl(formControlsByVersion[StateHolder.AccessVersion][0], controlIndex), StringTable.Decode(134116), false), StringTable.Decode(182977)) != formControlsByVersion[StateHolder.AccessVersion][3])
                        {
                            // A control adds to matches only if all four nested tests pass. Its
                            // result must equal entry 4, another result must differ from entry 5,
                            // and two further members must equal fixed strings.
                            if ((dynamic)InvokeMemberForNamedControlSettings(InvokeMemberForNamedControlSettings(GetMemberForNamedControlSettings(FormControl(formControlsByVersion[StateHolder.AccessVersion][0], controlIndex), StringTable.Decode(116290), false), StringTable.Decode(182977)), StringTable.Decode(192349)) == formControlsByVersion[StateHolder.AccessVersion][4])
                            {
                                if ((dynamic)InvokeMemberForNamedControlSettings(InvokeMemberForNamedControlSettings(GetMemberForNamedControlSettings(FormControl(formControlsByVersion[StateHolder.AccessVersion][0], controlIndex), StringTable.Decode(134116), false), StringTable.Decode(182977)), StringTable.Decode(192349)) != formControlsByVersion[StateHolder.AccessVersion][5])
                                {
                                    if ((dynamic)InvokeMemberForNamedControlSettings(GetMemberForNamedControlSettings(FormControl(formControlsByVersion[StateHolder.AccessVersion][0], controlIndex), StringTable.Decode(47747), false), StringTable.Decode(182977)) == StringTable.Decode(196541))
                                    {
                                        if ((dynamic)InvokeMemberForNamedControlSettings(GetMemberForNamedControlSettings(FormControl(formControlsByVersion[StateHolder.AccessVersion][0], controlIndex), StringTable.Decode(38041), false), StringTable.Decode(182977)) == StringTable.Decode(38012)) { matches++; }
                                    }
                                }
                            }
                        }
                    }
                    catch { }
                    controlIndex++;
                }
                // The extra increment applies only when exactly five tests passed and exactly
                // eight controls were visited, which makes k 9.
                if (matches == 5 && k == 8) { k++; }
                // Reported string is k and matches each repeated three times, summed: k=9, matches=5 gives
                // "42".
                if (ResultReporter.Report(checkId, k, (k + matches + k + matches + k + matches).ToString().Trim())) { return 1; }
            }
            // Reached when there is no application object or when Report returns false.
            return 0;
        }

        /// <summary>
        /// Indexes the collection read from Application2 by form name. All access is late-bound, so
        /// a missing form fails at run time rather than at compile time.
        /// </summary>
        private static object OpenedForm(string formName)
        {
            object forms = GetMemberForNamedControlSettings((object)DynamicCallSites3.Application2, StringTable.Decode(182909), true);
            return ((dynamic)forms)[formName];
        }

        /// <summary>
        /// Indexes the form's control collection by control name. FormControl instead indexes by
        /// position within section 0.
        /// </summary>
        private static object NamedControl(string formName, string controlName)
        {
            return ((dynamic)GetMemberForNamedControlSettings(OpenedForm(formName), StringTable.Decode(182892), true))[controlName];
        }

        private static object FormControl(string formName, int index)
        {
            object section = ((dynamic)GetMemberForNamedControlSettings(OpenedForm(formName), StringTable.Decode(20856), true))[0];
            return ((dynamic)GetMemberForNamedControlSettings(section, StringTable.Decode(182892), true))[index];
        }

        /// <summary>
        /// Builds a new CallSite on every call, so nothing is cached between lookups. Setting
        /// indexed passes ResultIndexed, which callers use when they index the result right away.
        /// DynamicCallSites2 is the binding context for accessibility.
        /// </summary>
        private static object GetMemberForNamedControlSettings(object target, string name, bool indexed)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(indexed ? CSharpBinderFlags.ResultIndexed : CSharpBinderFlags.None, name, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// The only argument info describes the receiver, so the named member is called with no
        /// arguments. Its result comes back as object for further dynamic use.
        /// </summary>
        private static object InvokeMemberForNamedControlSettings(object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }
    }
}
