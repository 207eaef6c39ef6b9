/*
 * Checks a form of the application held in DynamicCallSites3.Application2. ValidateForms picks
 * three names by StateHolder.AccessVersion and opens the form named first. It then walks that
 * form's controls, looking for one that passes a filter and matches either of the other two names.
 * All access goes through late-bound calls built with the C# runtime binder: GetForm and
 * GetControlForValidateForms reach a form by name or a control by position, and MatchValue chains
 * invocations on a control's member. The match count goes to ResultReporter.Report, whose answer
 * decides the 1 or 0 returned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;

namespace Validation
{
    internal partial class DynamicCallSites2
    {
        public static int ValidateForms (int itemId)
        {
            int index = 0;
            int matches = 0;

            // Each key maps to three names: index 0 is the form to open, and indexes 1 and 2 are
            // the alternatives passed to MatchValue. The table is built even when Application2 is
            // null, and a version that is not a key makes the lookups below throw
            // KeyNotFoundException.
            Dictionary<string, string[]> formChecks = new Dictionary<string, string[]> { { StringTable.Decode (1986), new[] { StringTable.Decode (48804), StringTable.Decode (208123), StringTable.Decode (208142)  }  }  ,  { StringTable.Decode (36425), new[] { StringTable.Decode (166017), StringTable.Decode (166042), StringTable.Decode (166063)  }  }  ,  { StringTable.Decode (17179), new[] { StringTable.Decode (49007), StringTable.Decode (166084), StringTable.Decode (166105)  }  }   } ;

            if (DynamicCallSites3.Application2 != null)
            {
                DynamicCallSites3.Application2.DoCmd.
                OpenForm(formChecks[StateHolder.AccessVersion] [0]);

                // The bound is a count read from the form's control collection, and it is re-read
                // by late binding on every pass. With a count of 5, index runs 0 to 4, and a count
                // of 0 skips the loop.
                for (index = 0; index <= (dynamic)GetMemberForValidateForms(GetMemberForValidateForms(GetForm(formChecks[StateHolder.AccessVersion] [0]), StringTable.Decode (182892), false), StringTable.Decode (93794), false) - 1; index++)
                {
                    // Only controls whose invoked member equals the expected string are tested
                    // against the two names.
                    if ((dynamic)Invoke(GetMemberForValidateForms(GetControlForValidateForms(formChecks[StateHolder.AccessVersion] [0], index), StringTable.Decode (195925), false), StringTable.Decode (182977)) == StringTable.Decode (57663))
                    {
                        // The second name is tried only when the first does not yield true.
                        if ((dynamic)MatchValue(formChecks[StateHolder.AccessVersion] [0], index, formChecks[StateHolder.AccessVersion] [1]) ||
                            MatchValue(formChecks[StateHolder.AccessVersion] [0], index, formChecks[StateHolder.AccessVersion] [2]))
                        {
                            // The break stops at the first matching control, so matches ends as 0
                            // or 1.
                            matches++; break;
                        }
                    }
                }

                // The third argument is built from the application name and the match count. Any
                // change to it changes what ResultReporter.Report receives.
                if (ResultReporter.Report(itemId, matches, (DynamicCallSites3.Application2.Name + matches.ToString() + DynamicCallSites3.Application2.Name + DynamicCallSites3.Application2.Name + matches.ToString() + matches.ToString() + matches.ToString() + DynamicCallSites3.Application2.Name + DynamicCallSites3.Application2.Name + matches.ToString() + matches.ToString()).ToString().Trim())) return 1;
            }
            // Reached when Application2 is null or Report returns false.
            return 0;
        }

        private static object GetForm (string formName)
        {
            // The collection is fetched with the indexed flag because the next line indexes it by
            // form name.
            object forms = GetMemberForValidateForms(DynamicCallSites3.Application2, StringTable.Decode (182909), true);
            return ((dynamic)forms)[formName];
        }

        private static object GetControlForValidateForms (string formName, int index)
        {
            object controls = GetMemberForValidateForms(GetForm(formName), StringTable.Decode (182892), true);
            // Controls are addressed by zero-based position.
            return ((dynamic)controls)[index];
        }

        private static object MatchValue (string formName, int index, string expected)
        {
            object value = GetMemberForValidateForms(GetControlForValidateForms(formName, index), StringTable.Decode (116290), false);
            // Three members are invoked in a chain, the last with expected. The result stays an
            // object, and the caller tests it as a boolean.
            return Invoke(Invoke(Invoke(value, StringTable.Decode (182977)), StringTable.Decode (192349)), StringTable.Decode (196008), expected);
        }

        private static object GetMemberForValidateForms (object target, string name, bool indexed)
        {
            // A new call site is created on every call, so no binding is cached between calls.
            // ResultIndexed is set when the caller will index the result.
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(indexed ? CSharpBinderFlags.ResultIndexed : CSharpBinderFlags.None, name, typeof(DynamicCallSites2), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        /// <summary>
        /// Invokes a member with no arguments on target and returns its result.
        /// </summary>
        private static object Invoke (object target, string name)
        {
            CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
            return site.Target(site, target);
        }

        private static object Invoke (object target, string name, string argument)
        {
            // UseCompileTimeType makes the binder treat the argument as a string rather than by
            // its runtime type.
            CallSite<Func<CallSite, object, string, object>> site = CallSite<Func<CallSite, object, string, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, name, null, typeof(DynamicCallSites2), new[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null) }));
            return site.Target(site, target, argument);
        }
    }
}
